using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Donuts;

/// <summary>
/// ListManager controller for FriendListNode.uGUI.
/// </summary>
public class FriendScrollList : ScrollListBase<FriendListData>
{
    /// <summary>
    /// Reset the check mark texture.
    /// </summary>
    public void SetCheckMarkTexture(Texture2D texture)
    {
        // Only nodes that already exist get the texture, so this is called after the list is
        // built.
        foreach (ListNode node in nodeInstances)
        {
            // Each node prefab must have a child named "CheckMark" with a RawImage.
            node.transform.Find("CheckMark").GetComponent<RawImage>().texture = texture;
        }
    }
}
