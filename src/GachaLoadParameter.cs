/// <summary>
/// Chooses which gacha banner is selected when the gacha screen opens.
/// </summary>
public class GachaLoadParameter : ISceneLoadParameter
{
	public GachaLoadParameter(int bannerIndex)
	{
		BannerIndex = bannerIndex;
	}
	public int BannerIndex { get; private set; }
}
