/// <summary>
/// レジェンドスクロールリスト
/// </summary>
public class LegendScrollList : ScrollListBase<LegendListData>
{
}
