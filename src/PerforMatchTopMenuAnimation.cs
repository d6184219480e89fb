/*
 * Plays the open and close sequences of the top menu as chained iTween tweens and canvas fades,
 * holding InputBlocker from the first step until the last. Showing runs PlayShowAnimation,
 * animateSwitchMenuToClose, animateMovePanelButtons and showFinished in turn, each started by the
 * previous tween's oncomplete or by a timed wait; hiding runs PlayHideAnimation and then
 * hideFinished. Initialize records the laid-out positions and must run before either sequence, and
 * reset returns every element to the collapsed starting state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PerforMatchTopMenuAnimation : MonoBehaviour
{
    private const float FadeTime = 0.2f;
    private const float MoveTime = 0.1f;
    private const float PanelBttonMoveTime = 0.1f;
    private const float MenuShrinkingTime = 0.1f;
    private const float PanelButtonScaleTime = 0.4f;
    /// <summary>
    /// Degrees added per rotation step; each step waits at least WaitRotateTime of 0.01 s, so the
    /// actual turning speed depends on frame rate.
    /// </summary>
    private const float AngleDiffParam = 0.4f;
    private const float MaxAngleDiff = 360f;
    private const float WaitRotateTime = 0.01f;

    [SerializeField]
    private Transform menu;
    [SerializeField]
    private Transform close;
    [SerializeField]
    private Image[] backGrounds;
    [SerializeField]
    private CanvasRenderer fadeCover;
    [SerializeField]
    private CanvasRenderer[] panelRenderers;

    private Vector3 menuInitPos;
    private Vector3[] panelButtonsEndPos;

    public void Initialize()
    {
        // Layout positions are read once here, before reset moves the buttons to the origin, and
        // serve as the targets for every later show.
        panelButtonsEndPos = new Vector3[panelRenderers.Length];
        menuInitPos = menu.localPosition;

        for (var i = 0; i < panelRenderers.Length; i++)
        {
            panelButtonsEndPos[i] = panelRenderers[i].transform.localPosition;
        }

        reset();
    }

    private void reset()
    {
        // Also stops the endless background rotation started in showFinished.
        StopAllCoroutines();
        fadeCover.SetAlpha(0);
        backGrounds.ForEach(b =>
        {
            b.gameObject.SetActive(false);
            b.canvasRenderer.SetAlpha(0);
            b.transform.rotation = Quaternion.identity;
        });

        panelRenderers.ForEach(p =>
        {
            p.SetAlpha(0);
            p.transform.SetLocalScale(0, 0, 0);
            // Buttons start collapsed at the origin with zero scale so the show sequence can grow
            // them outward.
            p.transform.SetLocalPosition(0, 0);
        });

        close.SetLocalScale(0, 0, 0);
        
        menu.SetLocalScale(1, 1, 1);
        menu.SetLocalPosition(menuInitPos.x, menuInitPos.y);
    }

    public void PlayShowAnimation()
    {
        InputBlocker.Instance.Block();

        var fadeConf = new CanvasRendererFadeConfig(0f, 1f, FadeTime, this);
        fadeCover.FadeAlpha(fadeConf);
        // The menu moves to zero while shrinking by 0.5 over 0.1 s; only the move's completion
        // chains to the next step.
        iTween.MoveTo(menu.gameObject, iTween.Hash("position", Vector3.zero,
            "time", MoveTime, "oncomplete", nameof(animateSwitchMenuToClose), "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
        iTween.ScaleAdd(menu.gameObject, iTween.Hash("x", -0.5f, "y", -0.5f, "time", MoveTime, "easetype", iTween.EaseType.linear));
    }

    private void animateSwitchMenuToClose()
    {
        iTween.ScaleTo(menu.gameObject, iTween.Hash("scale", Vector3.zero, "time", MoveTime, "easetype", iTween.EaseType.linear));
        // The close button grows after a 0.1 s delay, so it appears as the menu finishes shrinking
        // to zero.
        iTween.ScaleTo(close.gameObject, iTween.Hash("scale", Vector3.one,
            "time", MoveTime, "delay", MoveTime, "easetype", iTween.EaseType.easeOutBack, "oncomplete", nameof(animateMovePanelButtons), "oncompletetarget", gameObject));
    }

    private void animateMovePanelButtons()
    {
        var fadeConf = new CanvasRendererFadeConfig(0f, 1f, FadeTime, this);
        for (var i = 0; i < panelRenderers.Length; i++)
        {
            panelRenderers[i].FadeAlpha(fadeConf);
            // Offsets each button by its recorded layout position, starting from the origin set in
            // reset.
            iTween.MoveAdd(panelRenderers[i].gameObject, iTween.Hash("amount", panelButtonsEndPos[i], "time", PanelBttonMoveTime, "easetype", iTween.EaseType.linear));
            iTween.ScaleAdd(panelRenderers[i].gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", PanelBttonMoveTime, "easetype", iTween.EaseType.linear));
            // Grows to full size over 0.4 s with overshoot, starting once the 0.1 s move and
            // half-scale step end.
            iTween.ScaleTo(panelRenderers[i].gameObject, iTween.Hash("scale", Vector3.one, "time", PanelButtonScaleTime,
                "delay", PanelBttonMoveTime, "easetype", iTween.EaseType.easeOutBack));
        }

        // Waits 0.4 + 0.1 = 0.5 s, the end of the last button tween, before finishing.
        StartCoroutine(GameUtility.WaitSeconds(showFinished, PanelButtonScaleTime + PanelBttonMoveTime));
    }

    private void showFinished()
    {
        var config = new CanvasRendererFadeConfig(0f, 1f, FadeTime, this);
        backGrounds.ForEach(b =>
        {
            b.gameObject.SetActive(true);
            b.canvasRenderer.FadeAlpha(config);
        });
        StartCoroutine(rotateBackGrounds());
        // Input is released here, so the screen accepts taps only after the buttons are in place.
        InputBlocker.Instance.Release();
    }

    private IEnumerator rotateBackGrounds()
    {
        var angleDiff = 0f;
        while (true)
        {
            // Needs at least two backgrounds; the first turns around Vector3.back and the second
            // around Vector3.forward, so they spin in opposite directions.
            backGrounds[0].transform.rotation = Quaternion.AngleAxis(angleDiff, Vector3.back);
            backGrounds[1].transform.rotation = Quaternion.AngleAxis(angleDiff, Vector3.forward);
            angleDiff += AngleDiffParam;
            // Wraps back to 0 once past a full turn, after about 901 steps of 0.4 degrees.
            if (angleDiff > MaxAngleDiff)
            {
                angleDiff = 0;
            }

            yield return new WaitForSeconds(WaitRotateTime);
        }
    }

    public void PlayHideAnimation(System.Action callback = null)
    {
        InputBlocker.Instance.Block();

        var panelConfig = new CanvasRendererFadeConfig(1f, 0f, FadeTime, this);
        for (var i = 0; i < panelRenderers.Length; i++)
        {
            var index = i;
            // Each button's fade starts after 0.4 s, while its shrink, move and scale tweens are
            // already running.
            StartCoroutine(GameUtility.WaitSeconds(() => panelRenderers[index].FadeAlpha(panelConfig), PanelButtonScaleTime));
            iTween.ScaleAdd(panelRenderers[index].gameObject, iTween.Hash("x", -0.5f, "y", -0.5f, "time", PanelBttonMoveTime, "easetype", iTween.EaseType.easeInBack));
            // After the 0.1 s shrink, buttons move toward the close button's position.
            iTween.MoveTo(panelRenderers[index].gameObject, iTween.Hash("position", close.transform.position, "time", PanelBttonMoveTime,
                "delay", PanelBttonMoveTime, "easetype", iTween.EaseType.linear));
            // The scale to zero runs from 0.2 s to 0.6 s after the hide starts.
            iTween.ScaleTo(panelRenderers[index].gameObject, iTween.Hash("scale", Vector3.zero, "time", PanelButtonScaleTime,
                "delay", FadeTime, "easetype", iTween.EaseType.linear));
        }

        var backConfig = new CanvasRendererFadeConfig(1f, 0f, FadeTime, this);
        backGrounds.ForEach(b => b.canvasRenderer.FadeAlpha(backConfig));
        
        // Close shrinks from 0.4 s to 0.5 s and then calls hideFinished, passing the caller's
        // callback through oncompleteparams.
        iTween.ScaleTo(close.gameObject, iTween.Hash("scale", Vector3.zero, "time", PanelBttonMoveTime, "delay", PanelButtonScaleTime,
            "easetype", iTween.EaseType.easeInBack, "oncomplete", nameof(hideFinished), "oncompletetarget", gameObject, "oncompleteparams", callback));
    }

    private void hideFinished(System.Action callback)
    {
        // Only after the cover fades out are the elements reset, input released and the callback
        // run, in that order.
        var config = new CanvasRendererFadeConfig(1f, 0f, FadeTime, this, () =>
        {
            reset();
            InputBlocker.Instance.Release();
            callback?.Invoke();
        });
        fadeCover.FadeAlpha(config);
    }
}
