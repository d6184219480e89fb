/*
 * Tab list manager for items; UpdateItemList reloads the list from its current data so that the
 * nodes redraw.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アイテムリストマネージャ
/// </summary>
public class ItemListManager : TabListManagerBase<PopupItemListData, ItemScrollList>
{
	#region plublic methods

	/// <summary>
	/// 所持しているアイテムの表示を更新する
	/// </summary>
	public virtual void UpdateItemList()
	{
		this.Reload(this.listDatas);
	}

	#endregion
}
