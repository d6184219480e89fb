using UnityEngine;
using UnityEngine.SceneManagement;

using Donuts;

using NetworkModel = Donuts.Network.ApiResponseModel;

/// <summary>
/// ScrollList controller for UserCollectionSetListNode.uGUI.
/// </summary>
public class CollectSetScrollList : ScrollListBase<CollectSetListData>
{
}
