using UnityEngine;

/// <summary>
/// アイテムスクロールリスト
/// </summary>
public class ItemScrollList : ScrollListBase<PopupItemListData>
{
}
