using UnityEngine;

/// <summary>
/// 攻撃記録リストのマネージャー部
/// </summary>
public class AttackLogListManager : ListManagerBase<AttackLogListData, AttackLogScrollList>
{
}
