using UnityEngine;

/// <summary>
/// 挑むリストのコンテンツ部
/// </summary>
public class AttackSelectScrollList : ScrollListBase<AttackSelectListData>
{
}
