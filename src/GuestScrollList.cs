/*
 * A guest scroll list that exposes its created node instances so GuestListManager can fade them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using Donuts;

/// <summary>
/// ListManager controller for FriendCallNode.uGUI.
/// </summary>
public class GuestScrollList : ScrollListBase<GuestListData>
{
    public List<ListNode> Nodes
    {
        get
        {
            return nodeInstances;
        }
    }
}
