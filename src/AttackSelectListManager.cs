using UnityEngine;

/// <summary>
/// 挑むリストのマネージャー部
/// </summary>
public class AttackSelectListManager : ListManagerBase<AttackSelectListData, AttackSelectScrollList>
{
}
