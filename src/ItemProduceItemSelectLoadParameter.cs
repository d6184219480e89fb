/*
 * Carries the chosen card into item selection, and whether to open its detail popup right away.
 */
using NetworkModel;

public class ItemProduceItemSelectLoadParameter : ISceneLoadParameter
{
	public ItemProduceItemSelectLoadParameter (UserCard card, bool showPopup = false)
	{
		UserCard = card;
		ShowPopup = showPopup;
	}

	public UserCard UserCard { get; private set; }

    /// <summary>
    /// 初めからアイドル詳細ポップアップを表示するかどうか
    /// </summary>
    public bool ShowPopup { get; set; }
}
