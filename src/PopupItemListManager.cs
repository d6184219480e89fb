/*
 * Builds an item list inside a popup and keeps that popup so nodes can hide it after an item is
 * used. UpdateItemList passes the same data list back to the scroll list to redraw it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アイテムリストマネージャ
/// </summary>
public class PopupItemListManager : ListManagerBase<PopupItemListData, PopupItemScrollList>
{
	#region public methods

	/// <summary>
	/// Set by MakeList; PopupItemNode calls its Hide after use, so MakeList with a popup must run
	/// before any tap.
	/// </summary>
	public SimplePopup ItemListPopup { get; private set; }

	/// <summary>
	/// アイテムリストを初期化表示する
	/// </summary>
	/// <param name="data">アイテムの情報</param>
	/// <param name="callback">リスト作成後コールバック</param>
	/// <param name="itemListPopup">アイテムリストのポップアップ</param>
	public void MakeList(List<PopupItemListData> data, System.Action callback, SimplePopup itemListPopup)
	{
		this.ItemListPopup = itemListPopup;
		this.MakeList(
			data,
			callback);
	}

	/// <summary>
	/// 所持しているアイテムの表示を更新する
	/// </summary>
	public void UpdateItemList()
	{
		this.scrollList.SetNewData(this.listDatas);
	}

	#endregion
}
