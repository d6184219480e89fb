/*
 * Handles choosing a guest. Decide blocks input, stores the guest in the player session and fades
 * out every other node over FadeTime. It then releases input and opens the unit select sub scene.
 * If loading is aborted, a handler restores the faded nodes and releases input.
 */
using System.Collections.Generic;
using UnityEngine;

using Donuts;

/// <summary>
/// ListManager for GuestListNode.
/// </summary>
public class GuestListManager : ListManagerBase<GuestListData, GuestScrollList>
{
    /// <summary>
    /// Seconds per fade. The wait before the scene change uses the same value, so the change starts
    /// when the fades end.
    /// </summary>
    private const float FadeTime = 0.5f;
    /// <summary>
    /// Make a support member decision.
    /// </summary>
    public void Decide(NetworkModel.Guest guest, GameObject targetNode)
    {
        InputBlocker.Instance.Block();
        Player.Instance.SetSession(SessionKey.LiveStageGuest, guest);

        // Fade processing
        List<ListNode> nodes = scrollList.Nodes;
        for (int i = 0; i < nodes.Count; i++)
        {
            GuestListNode node = (GuestListNode)nodes[i];
            // Nodes are matched by GameObject name, so the chosen node stays visible; any node
            // sharing its name is skipped too.
            if (targetNode.name != node.name)
            {
                setFadeOut(node);
            }
        }

        // After waiting for fade completion, transition to LiveStageUnitSelect.
        StartCoroutine(GameUtility.WaitSeconds(
            () =>
            {
                InputBlocker.Instance.Release();
                SceneManager.Instance.LoadSubScene(SubScene.LiveStageUnitSelect);
            }
            , FadeTime));

        // Measures when you press Return button during fading and when connection error occurs. 
        SceneManager.Instance.OnAbortLoad += () =>
        {
            // Sets alpha back to 1 on the other nodes and resets every node's icon fades. A new
            // handler is added on each Decide call.
            InputBlocker.Instance.Release();
            for (int i = 0; i < nodes.Count; i++)
            {
                GuestListNode node = (GuestListNode)nodes[i];
                if (targetNode.name != node.name)
                {
                    node.GetComponentsInChildren<CanvasRenderer>(true).ForEach(r => r.SetAlpha(1.0f));
                }
                node.GetComponentsInChildren<LiveStageIcon>(true).ForEach(s => s.ResetFade());
            }
        };
    }

    /// <summary>
    /// Transition node to fade.
    /// </summary>
    private void setFadeOut(GuestListNode node)
    {
        CanvasRendererFadeConfig fade = new CanvasRendererFadeConfig(1, 0, FadeTime, this);
        var renderers = node.GetComponentsInChildren<CanvasRenderer>(true);
        foreach (var r in renderers)
        {
            // The Cover and FrameOn renderers of a LiveStageIcon have their icon fade stopped
            // first. They then fade from the icon's current alpha instead of 1, so they do not
            // jump to full opacity.
            if (r.name == "Cover" || r.name == "FrameOn")
            {
                LiveStageIcon icon = r.GetComponentInParent<LiveStageIcon>();
                if (icon != null)
                {
                    icon.StopFade();
                    float initValue = (r.name == "Cover") ? icon.CoverAlpha : icon.FrameOnAlpha;
                    CanvasRendererFadeConfig minimumFadeConfig = new CanvasRendererFadeConfig(initValue, 0, FadeTime, this);
                    r.FadeAlpha(minimumFadeConfig);
                    continue;
                }
            }
            r.FadeAlpha(fade);
        }
    }
}
