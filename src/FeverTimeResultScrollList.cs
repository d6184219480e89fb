using UnityEngine;
using UnityEngine.SceneManagement;

using Donuts;

/// <summary>
/// ListManager controller for FeverTimeResultNode.uGUI.
/// </summary>
public class FeverTimeResultScrollList : ScrollListBase<FeverTimeResultListData>
{
}
