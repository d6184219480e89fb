/*
 * Makes a second image pulse over a base image. SetBlink checks that both images are assigned. It
 * then starts an iTween value tween on the base image's GameObject that swings a float between 0
 * and blinkTo in a ping-pong loop, and each update writes that float into the blink image's alpha.
 * SetSprite gives both images the same sprite, and StopBlink ends the tween.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>加算画像を点滅させる基底クラス</summary>
public class AdditiveBlinkerBase : MonoBehaviour
{
    private const float AdditiveAlpha = 0.5f;
    private const float Duration = 1f;

    [SerializeField]
    protected Image baseImage;

    [SerializeField]
    protected Image blinkImage;

    public void SetSprite(Sprite sprite)
    {
        this.baseImage.sprite = sprite;
        this.blinkImage.sprite = sprite;
    }

    public void SetBlink(float blinkTo = AdditiveAlpha, float duration = Duration)
    {
        if (this.baseImage != null && this.blinkImage != null)
        {
            this.startBlink(blinkTo, duration);
        }
        else
        {
            Debug.LogError("画像がセットされていません");
        }
    }

    protected void startBlink(float blinkTo = AdditiveAlpha, float duration = Duration)
    {
        // The tween starts only when the base image's GameObject is itself active; otherwise the
        // call does nothing and logs nothing.
        if (this.baseImage.gameObject.activeSelf)
        {
            // With the defaults, alpha rises from 0 to 0.5 over one second, falls back to 0 over
            // the next second, and repeats until stopped.
            iTween.ValueTo(
                this.baseImage.gameObject,
                iTween.Hash(
                    "from",
                    0f,
                    "to",
                    blinkTo,
                    "time",
                    duration,
                    "loopType",
                    iTween.LoopType.pingPong,
                    "easetype",
                    iTween.EaseType.easeInOutCubic,
                    "onupdate",
                    "onUpdateBlink",
                    "onupdatetarget",
                    this.baseImage.gameObject));
        }
    }

    private void onUpdateBlink(float value)
    {
        // White leaves the sprite's own colours untouched, so only the alpha changes.
        this.blinkImage.color = new Color(1f, 1f, 1f, value);
    }

    public void StopBlink()
    {
        // The blink image keeps whatever alpha the last update gave it.
        iTween.Stop(this.baseImage.gameObject);
    }
}
