/// <summary>
/// Scroll list for coin purchase entries. It adds nothing to ScrollListBase.
/// </summary>
public class CoinPurchaseScrollList : ScrollListBase<CoinPurchaseListData> {

}
