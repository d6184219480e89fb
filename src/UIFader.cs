/*
 * Animates the alpha of the Graphic on this object between MinFadeAlpha and MaxFadeAlpha with
 * iTween, starting on Awake when PlayOnAwake is set, and invokes OnComplete when the fade ends.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class UIFader : MonoBehaviour
{
    public enum FadeType
    {
        FadeIn,
        FadeOut,
        PingPong,
        None
    }

    public float MaxFadeAlpha = 1.0f;
    public float MinFadeAlpha;
    public FadeType Type;
    public float Time = 0.83333331f;
    public bool PlayOnAwake = true;
    private Graphic obj;
    public UnityEvent OnComplete;

    private void Awake()
    {
        obj = GetComponent<Graphic>();
        if (PlayOnAwake)
        {
            StartFade();
        }
    }

    public void StartFade()
    {
        // FadeOut runs from max to min; every other type, None included, runs from min to max, and
        // only PingPong loops back and forth.
        iTween.ValueTo(gameObject, iTween.Hash("from", Type != FadeType.FadeOut ? MinFadeAlpha : MaxFadeAlpha, "to",
            Type != FadeType.FadeOut ? MaxFadeAlpha : MinFadeAlpha, "time", Time, "onupdate", "fadeUpdate",
            "oncomplete", "fadeComplete", "oncompleteparams", string.Empty, "looptype",
            Type != FadeType.PingPong ? iTween.LoopType.none : iTween.LoopType.pingPong));
    }

    /// <summary>
    /// iTween calls fadeUpdate and fadeComplete by name on this GameObject, so renaming either
    /// breaks the fade.
    /// </summary>
    private void fadeUpdate(float v)
    {
        var color = obj.color;
        color.a = v;
        obj.color = color;
    }

    private void fadeComplete()
    {
        OnComplete.Invoke();
    }
}
