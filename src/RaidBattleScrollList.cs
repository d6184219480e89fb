/*
 * Scroll list for raid battle rows; all behavior comes from ScrollListBase.
 */
using UnityEngine;

public class RaidBattleScrollList : ScrollListBase<RaidBattleListData>
{
}
