using UnityEngine;
using UnityEngine.SceneManagement;

using Donuts;

/// <summary>
/// ListManager controller for CommentLogNode.uGUI.
/// </summary>
public class CommentLogScrollList : ScrollListBase<CommentLogListData>
{
}
