/// <summary>
/// Gives access to a battle record and the name returned by EnemyName.
/// </summary>
public interface IResBattleResult
{
    NetworkModel.BattleBase Battle { get; }
    string EnemyName();
}
