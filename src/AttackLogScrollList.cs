using UnityEngine;

/// <summary>
/// 攻撃記録リストのコンテンツ部
/// </summary>
public class AttackLogScrollList : ScrollListBase<AttackLogListData>
{
}
