/*
 * Animates one star slot of a selection row. ShowStar and HideStar slide the star image up or down
 * while fading it in or out. SetCharge plays a shrinking charge effect, then replays a tween on
 * the off image. Initialize must run first: it saves the star's resting position, which the
 * slide-in moves toward, and parks the star hidden at startPosition.y. isShow makes repeated show
 * or hide calls do nothing. SetCharge blocks input until the off tween reports its show finished,
 * then runs the caller's callback and releases the block.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PvpHololliumButton : MonoBehaviour
{

    [SerializeField]
    private Image starImage;

    [SerializeField]
    private Image offImage;

    [SerializeField]
    private Image chargeImage;

    [SerializeField]
    private FrameTween offAppearTween;

    [SerializeField, Header("開始位置(終了位置からの相対座標)")]
    private Vector2 startPosition;

    /// <summary>
    /// Slide step in local units, taken once per WaitTime wait; a 20-unit slide takes 4 steps.
    /// </summary>
    private const int DiffPos = 5;
    private const float WaitTime = 0.01f;
    private const float FadeDuration = 0.4f;
    /// <summary>
    /// Scale taken off each axis per charge step; from a scale of 1 it takes about 20 steps to
    /// reach zero.
    /// </summary>
    private const float DiffScale = 0.05f;
    private Vector2 starEndPosition;
    private Vector2 endScale;
    private bool isShow = false;

    public bool IsShow
    {
        get { return isShow; }
    }

    public void Initialize()
    {
        // A zero-duration fade hides the star at once, so the first ShowStar fades it in from
        // invisible.
        starImage.CrossFadeAlpha(0f, 0f, false);
        starEndPosition = starImage.transform.localPosition;
        // Only Y is moved; X and Z keep their resting values until a slide ends.
        starImage.transform.SetLocalPositionY(startPosition.y);
    }

    public void ShowStar()
    {
        if (isShow == false)
        {
            isShow = !isShow;
            // Stops a slide still running the other way, so two coroutines never move the same
            // image.
            StopAllCoroutines();
            StartCoroutine(moveAnimation());
        }
    }

    public void HideStar()
    {
        if (isShow == true)
        {
            isShow = !isShow;
            StopAllCoroutines();
            StartCoroutine(moveAnimation(true));
        }
    }

    public void SetCharge(System.Action callback)
    {
        //スターのアニメが終わるまでのみ操作不可
        InputBlocker.Instance.Block();
        // Input stays blocked until OnShowFinish fires; the callback runs before the block is
        // released.
        offAppearTween.OnShowFinish.AddListener(() =>
        {
            callback();
            InputBlocker.Instance.Release();
        });

        // The off image starts at zero alpha, so its tween appears from nothing.
        offImage.CrossFadeAlpha(0f, 0f, false);
        offImage.gameObject.SetActive(true);
        chargeImage.gameObject.SetActive(true);
        StartCoroutine(chargeAnimation(() =>
        {
            offAppearTween.ReplayTween();
        }));
    }

    private IEnumerator moveAnimation(bool isReverse = false)
    {
        // Reverse slides back to startPosition; forward slides to the resting position saved by
        // Initialize.
        var endPos = isReverse ? startPosition : starEndPosition;
        //フェード
        if (isReverse)
        {
            starImage.CrossFadeAlpha(0f, FadeDuration, false);

            // Steps down until at or below the target; e.g. from 0 to -12 it goes 0, -5, -10, -15,
            // and the snap below sets -12.
            while (starImage.transform.localPosition.y > endPos.y)
            {
                starImage.transform.AddLocalPositionY(-DiffPos);
                yield return new WaitForSeconds(WaitTime);
            }
        }
        else
        {
            starImage.CrossFadeAlpha(1f, FadeDuration, false);
            while (starImage.transform.localPosition.y < endPos.y)
            {
                starImage.transform.AddLocalPositionY(DiffPos);
                yield return new WaitForSeconds(WaitTime);
            }
        }
        // Snaps to the exact target after the loop overshoots by up to one step; endPos is a
        // Vector2, so this also sets X to the target's X and Z to 0.
        starImage.transform.localPosition = endPos;
    }

    private IEnumerator chargeAnimation(System.Action callback)
    {
        //フェード
        chargeImage.CrossFadeAlpha(0f, FadeDuration, false);
        // Shrinks both axes until either one reaches zero or below, while the charge image fades
        // over FadeDuration.
        while (chargeImage.transform.localScale.x > 0f && chargeImage.transform.localScale.y > 0f)
        {
            chargeImage.transform.AddLocalScale(-DiffScale, -DiffScale);
            yield return new WaitForSeconds(WaitTime);
        }
        chargeImage.transform.AddLocalScale(0f, 0f);
        // Runs after the shrink, so the off tween in SetCharge replays only once the charge image
        // has gone.
        callback.Invoke();
    }
}
