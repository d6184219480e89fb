/// <summary>
/// Specializes the generic list manager for battle log data and scroll list.
/// </summary>
public class BattleLogListManager : ListManagerBase<BattleLogListData, BattleLogScrollList>
{
}
