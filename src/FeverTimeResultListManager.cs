using UnityEngine;
using UnityEngine.SceneManagement;

using Donuts;
using NetworkModel = Donuts.Network.ApiResponseModel;

/// <summary>
/// ListManager for FeverTimeResultListData.
/// </summary>
public class FeverTimeResultListManager : ListManagerBase<FeverTimeResultListData, FeverTimeResultScrollList>
{
}
