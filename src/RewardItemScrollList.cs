/// <summary>
/// Specializes the generic scroll list for reward item list data.
/// </summary>
public class RewardItemScrollList : ScrollListBase<RewardItemListData>
{
}
