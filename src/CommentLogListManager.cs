using System;
using UnityEngine;
using UnityEngine.SceneManagement;

using Donuts;
using Donuts.Master;

/// <summary>
/// ListManager for CommentLogListData.
/// </summary>
public class CommentLogListManager : TabListManagerBase<CommentLogListData, CommentLogScrollList>
{
    /// <summary>
    /// Whether the player's comments can be deleted.
    /// </summary>
    public Func<CommentLogListData, bool> CanPlayerDeleteNode;
}
