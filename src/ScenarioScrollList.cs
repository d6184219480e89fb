/*
 * Scroll list for scenario entries; all behavior comes from ScrollListBase.
 */
using UnityEngine;
using Donuts;

public class ScenarioScrollList : ScrollListBase<ScenarioListData>
{
}
