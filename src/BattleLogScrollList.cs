/// <summary>
/// Specializes the generic scroll list for battle log list data.
/// </summary>
public class BattleLogScrollList : ScrollListBase<BattleLogListData>
{
}
