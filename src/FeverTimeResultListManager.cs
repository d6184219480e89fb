using UnityEngine;
using UnityEngine.SceneManagement;

using Donuts;

/// <summary>
/// ListManager for FeverTimeResultListData.
/// </summary>
public class FeverTimeResultListManager : ListManagerBase<FeverTimeResultListData, FeverTimeResultScrollList>
{
}
