/// <summary>
/// コレクションバトルのコンボボックスリストマネージャー.
/// </summary>
public class CollectEnemyListManager : ListManagerBase<CollectEnemyListData, CollectEnemyScrollList>
{
}
