using UnityEngine;
using Donuts;
/// <summary>
/// ユニットの選択のスクロールリスト
/// </summary>
public class UnitSelectScrollList : ScrollListBase<UnitSelectListData>
{
}
