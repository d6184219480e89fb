/*
 * Animates a UI object from a relative start offset, scale and zero opacity to the transform it
 * was placed with, over a fixed number of frames, or plays that back out and destroys the object.
 * Awake captures the end state; StartTween makes the start absolute and runs the coroutine, which
 * waits startFrame frames first. Opacity is applied to every CanvasRenderer in the hierarchy
 * outside nested FrameTween subtrees, and OnShowFinish or OnHideFinish fires at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 一定のフレーム数でTweenさせる
/// </summary>
public class FrameTween : MonoBehaviour
{
    [SerializeField, Header("アニメーションの長さ(フレーム)")]
    private int durationFrame = 4;
    [SerializeField, Header("開始位置(終了位置からの相対座標)")]
    private Vector2 startPosition;
    [SerializeField, Header("開始スケール")]
    private Vector2 startScale = Vector2.one;
    [SerializeField, Header("開始フレーム数")]
    private int startFrame;

    [HeaderAttribute("逆再生か")]
    [SerializeField]
    private bool isReverse;
    [SerializeField, Header("逆再生を禁止するか")]
    private bool ignoreReverse;

    [Header("表示完了コールバック")]
    public UnityEvent OnShowFinish;
    [Header("非表示完了コールバック")]
    public UnityEvent OnHideFinish;

    private Vector2 endPosition;
    private Vector2 endScale;
    private Vector2 initStartPos;
    private int initStartFrame;
    /// <summary>
    /// Must run before any tween, because the end state is read from the transform as placed; the
    /// initial offset and delay are kept for ReplayTween.
    /// </summary>
    private void Awake()
    {
        initStartPos = startPosition;
        initStartFrame = startFrame;
      // 終了位置を取得
      endPosition = transform.localPosition;
        endScale = transform.localScale;
    }

    /// <summary>
    /// コンポーネントの入ったGameObjectを表示する
    /// </summary>
    public void StartTween()
    {
        // From here startPosition holds the absolute position, not the offset.
        startPosition += endPosition;
        transform.localPosition = startPosition;
        StartCoroutine(tween());
    }

    /// <summary>
    /// Tweenアニメーションを逆再生する
    /// (Tween終了後にDestroyまでしてくれる)
    /// </summary>
    public void StartReverseTween()
    {
        if (!ignoreReverse)
        {
            // Toggling means a second call plays forward again; a reverse run ends in Destroy.
            isReverse = !isReverse;
            StartCoroutine(tween());
        }
    }

    /// <summary>
    /// 再度tweenを開始(普通は再生しない)
    /// </summary>
    public void ReplayTween()
    {
        // Restores the offset and delay that StartTween and the wait loop overwrote.
        startPosition = initStartPos;
        startFrame = initStartFrame;
        StartTween();
    }

    /// <summary>
    /// アニメーションをスキップで終了位置まで移動させる
    /// </summary>
    public void SkipTween()
    {
        StopAllCoroutines();
        transform.localPosition = endPosition;
        transform.localScale = endScale;
        List<CanvasRenderer> renderers = new List<CanvasRenderer>();
        getChildRenderers(transform, renderers);
        float alpha = 1f;
        if (isReverse)
        {
            alpha = 0f;
        }
        renderers.ForEach((re) => re.SetAlpha(alpha));
    }

    private IEnumerator tween()
    {
        var renderers = new List<CanvasRenderer>();
        getChildRenderers(transform, renderers);
        // Renderers start fully transparent, so nothing shows during the startFrame delay.
        renderers.ForEach((r) => r.SetAlpha(0f));

        // 待つ
        while (startFrame > 0)
        {
            yield return null;
            startFrame--;
        }

        // With durationFrame 4, rate goes 0.25, 0.5, 0.75, 1 (reversed 0.75, 0.5, 0.25, 0), so the
        // last frame hits the end or start state exactly; 0 skips straight to the callbacks.
        for (int i = 1; i <= durationFrame; i++)
        {
            var rate = (float)i / durationFrame;
            if (isReverse)
                rate = 1 - rate;

            transform.localPosition = Vector2.Lerp(startPosition, endPosition, rate);
            transform.localScale = Vector2.Lerp(startScale, endScale, rate);
            renderers.ForEach((re) => re.SetAlpha(rate));
            yield return null;
        }

        if (isReverse)
        {
            OnHideFinish.Invoke();
            Destroy(gameObject);
        }
        else
        {
            OnShowFinish.Invoke();
        }
    }

    private void getChildRenderers(Transform target, List<CanvasRenderer> renderers)
    {
        // 子オブジェクトにFrameTweenがあったら無視する
        if (target.GetComponent<FrameTween>() != null
            && target != transform)
            return;

        CanvasRenderer cr = target.GetComponent<CanvasRenderer>();
        if (cr != null)
            renderers.Add(cr);

        foreach (Transform child in target)
        {
            getChildRenderers(child, renderers);
        }
    }
}
