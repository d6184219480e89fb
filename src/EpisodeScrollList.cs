/*
 * Scroll list for episode entries; all behavior comes from ScrollListBase.
 */
using UnityEngine;
using Donuts;

public class EpisodeScrollList : ScrollListBase<BaseScenarioListData>
{
}
