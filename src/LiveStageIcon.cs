/*
 * Card icon whose frame is chosen by card type, with the face loaded asynchronously. When the card
 * type's name matches the chart type's name, a looping highlight fades frameOn and cover in and
 * out. SetData and ResetFade restart the loop; StopFade ends it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LiveStageIcon : MonoBehaviour
{
    private const float FadeTime = 0.66667f;
    /// <summary>
    /// Peak alphas reached during each fade-in.
    /// </summary>
    private const float FadeAlphaFrame = 1;
    private const float FadeAlphaCover = 0.66667f;

    [SerializeField]
    private Image frame;

    [SerializeField]
    private Image icon;

    [SerializeField]
    private Image frameOn;

    [SerializeField]
    private Image cover;

    [SerializeField]
    private Sprite[] frameSprites;

    [SerializeField]
    private Sprite[] frameOnSprites;

    private ChartType chartType;

    private ILiveStageIcon info;

    public float CoverAlpha { get { return cover.canvasRenderer.GetAlpha(); } }

    public float FrameOnAlpha { get { return frameOn.canvasRenderer.GetAlpha(); } }

    public void SetData(ILiveStageIcon info, ChartType chartType = ChartType.dummy)
    {
        StopFade();

        // The CardType value indexes both frameSprites and frameOnSprites.
        frame.sprite = frameSprites[(int)info.CardType];
        
        if (info.faceId == 0)
        {
            // A faceId of 0 shows the first frameOn sprite in place of a face.
            icon.sprite = frameOnSprites[0];
        }
        else
        {
            var path = CardMaster.GetCardFaceFileName(info.faceId);
            ResourceManager.Instance.LoadTexture(path, tex =>
            {
                icon.sprite = tex.ToSprite();
            });
        }

        this.chartType = chartType;
        this.info = info;
        // ChartType and CardType are separate enums, so they are matched by name; the default
        // dummy is meant not to match.
        if (chartType.ToString() == info.CardType.ToString())
        {
            frameOn.sprite = frameOnSprites[(int)info.CardType];
            StartCoroutine(fade());
        }
        else
        {
            frameOn.gameObject.SetActive(false);
            cover.gameObject.SetActive(false);
        }
    }

    private IEnumerator fade()
    {
        frameOn.gameObject.SetActive(true);
        cover.gameObject.SetActive(true);

        frameOn.canvasRenderer.SetAlpha(0);
        cover.canvasRenderer.SetAlpha(0);
        // Each cycle fades in over 0.667 s, starts fading out, then waits 2 s, during which the
        // fade-out finishes: about 2.67 s per cycle.
        while (true)
        {
            frameOn.CrossFadeAlpha(FadeAlphaFrame, FadeTime, false);
            cover.CrossFadeAlpha(FadeAlphaCover, FadeTime, false);

            yield return new WaitForSeconds(FadeTime);

            frameOn.CrossFadeAlpha(0, FadeTime, false);
            cover.CrossFadeAlpha(0, FadeTime, false);

            yield return new WaitForSeconds(FadeTime * 3);
        }
    }

    public void ResetFade()
    {
        // Hides both images and restarts the loop from alpha 0, but only if SetData has run and
        // the types match.
        StopAllCoroutines();
        frameOn.gameObject.SetActive(false);
        cover.gameObject.SetActive(false);
        if (info != null && chartType.ToString() == info.CardType.ToString())
        {
            StartCoroutine(fade());
        }
    }

    public void StopFade()
    {
        StopAllCoroutines();
    }
}
