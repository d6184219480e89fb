using NetworkModel;

/// <summary>
/// Carries a draw into the result sub scene: the banner it came from, the cards drawn and the
/// server's popup message.
/// </summary>
public class GachaResultLoadParameter : ISceneLoadParameter
{
	public GachaResultLoadParameter(int bannerIndex, GetCard[] cards, string popupMessage)
	{
		BannerIndex = bannerIndex;
		Cards = cards;
		PopupMessage = popupMessage;
	}
	public int BannerIndex { get; private set; }
	public GetCard[] Cards { get; private set; }
	public string PopupMessage { get; private set; }
}
