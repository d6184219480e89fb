using UnityEngine;

/// <summary>
/// アイテムポップアップスクロールリスト
/// </summary>
public class PopupItemScrollList : ScrollListBase<PopupItemListData>
{
}
