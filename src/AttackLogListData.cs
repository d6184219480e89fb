/*
 * Holds one team battle attack log for the list, along with the selection and pickup flags that
 * the list base classes read and set.
 */
using NetworkModel;

/// <summary>攻撃記録リストのデータ部</summary>
public class AttackLogListData : IListData
{
    /// <summary>常駐データ</summary>
    public TeamBattleAttackLog Data { get; private set; }

    public AttackLogListData(TeamBattleAttackLog data)
    {
        Data = data;
    }

    public bool IsSelected { get; set; }
    public bool IsPickuped { get; set; }
}
