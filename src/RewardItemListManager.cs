/// <summary>
/// Specializes the generic list manager for reward item data and scroll list.
/// </summary>
public class RewardItemListManager : ListManagerBase<RewardItemListData, RewardItemScrollList>
{
}
