/// <summary>
/// アイテム管理リストデータ
/// </summary>
public class PopupItemListData : IListData
{
	#region constructor

	/// <summary>
	/// Both flags start false.
	/// </summary>
	public PopupItemListData(ItemMaster master)
	{
		this.IsSelected = false;
		this.IsPickuped = false;
		this.Master = master;
		// The held count is read once here; after that it changes only through
		// SetCurrentItemNumber.
		this.CurItemNum = this.Master.GetPlayerItemIdNum();
	}

	#endregion

	#region public members

	public bool IsSelectable { get; set; }

	public bool IsSelected { get; set; }

	public bool IsPickuped { get; set; }

	public long CurItemNum { get; private set; }

	public ItemMaster Master { get; private set; }

	#endregion

	#region methods

	/// <summary>
	/// Replaces the held count without rebuilding the data object.
	/// </summary>
	public void SetCurrentItemNumber(long curItemNum)
	{
		this.CurItemNum = curItemNum;
	}

	#endregion
}
