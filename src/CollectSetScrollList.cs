using UnityEngine;
using UnityEngine.SceneManagement;

using Donuts;


/// <summary>
/// ScrollList controller for UserCollectionSetListNode.uGUI.
/// </summary>
public class CollectSetScrollList : ScrollListBase<CollectSetListData>
{
}
