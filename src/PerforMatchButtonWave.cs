/*
 * Animates one ring with iTween: after a delay it scales from zero to 0.8 in 0.4s, then fades from
 * opaque to clear while growing to 1.2 over 0.65s. It then resets its alpha and scale and reports
 * to the manager, which replays it. The phases are chained by the method names given as
 * "oncomplete" strings, so renaming startFade or replayAnimation breaks the chain.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Donuts;

public class PerforMatchButtonWave : MonoBehaviour
{
    [SerializeField]
    private Image wave;

    //最初に広がっていくフェーズの時間
    private const float FirstPhaseTime = 0.4f;

    //外に広がりながら透明になるフェーズ
    private const float SecondPhaseTime = 0.65f;

    private readonly Vector3 FadeStartScale = new Vector3(0.8f, 0.8f, 0.8f);
    private readonly Vector3 EndAnimScale = new Vector3(1.2f, 1.2f, 1.2f);

    [SerializeField]
    private float delay;

    private PerforMatchButtonAnimationManager manager;

    public void Initialize(PerforMatchButtonAnimationManager manager)
    {
        this.manager = manager;
        transform.SetLocalScale(0);
        wave.enabled = false;
    }

    public void ShowAnimation()
    {
        ResetAnimation();

        Play();

        wave.enabled = true;
    }

    public void Play()
    {
        Hashtable hash = new Hashtable();
        hash.Add("scale", FadeStartScale);
        hash.Add("time", FirstPhaseTime);
        hash.Add("delay", delay);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("oncomplete", "startFade");
        hash.Add("oncompletetarget", gameObject);
        iTween.ScaleTo(gameObject, hash);
    }

    private void startFade()
    {
        // The fade and the second scale share SecondPhaseTime, so the ring is fully clear just as
        // it reaches full size.
        var fade = new CanvasRendererFadeConfig(1, 0, SecondPhaseTime, this);
        wave.canvasRenderer.FadeAlpha(fade);

        Hashtable hash = new Hashtable();
        hash.Add("scale", EndAnimScale);
        hash.Add("time", SecondPhaseTime);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("oncomplete", "replayAnimation");
        hash.Add("oncompletetarget", gameObject);
        iTween.ScaleTo(gameObject, hash);
    }

    private void replayAnimation()
    {
        // Restores alpha so the next cycle is visible, and scale zero so the next Play grows from
        // nothing.
        wave.canvasRenderer.SetAlpha(1);
        wave.transform.SetLocalScale(0);
        manager.FinishedAnimation();
    }

    public void HideAnimation()
    {
        wave.enabled = false;
    }

    //アニメーションを止めて最初に戻す場合こっちを呼ぶ
    public void ResetAnimation()
    {
        // Stopping the running iTween keeps an interrupted phase from reaching its oncomplete,
        // which would otherwise report early to the manager.
        StopAllCoroutines();
        wave.transform.SetLocalScale(0);
        if (this.GetComponent<iTween>() != null)
        {
            iTween.Stop(this.gameObject);
        }
    }

}
