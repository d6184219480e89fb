/*
 * Fades a full-screen image to or from white over half a second while input is blocked. WhiteOut
 * raises alpha from 0 to 1 and leaves the object active. WhiteIn lowers it from 1 to 0, runs the
 * callback and then deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>ライブシーンの白フェード</summary>
public class LiveStageFade : MonoBehaviour
{
    /// <summary>フェードにかかる秒数</summary>
    private const float Time = 0.5f;

    /// <summary>フェード対象</summary>
    [SerializeField]
    private RawImage image;

    /// <summary>
    /// 白フェードイン
    /// </summary>
    /// <param name="onFinish">終了時に呼ばれる</param>
    public void WhiteOut(Action onFinish)
    {
        fade(0f, 1f, onFinish);
    }

    /// <summary>
    /// 白フェードアウト
    /// </summary>
    /// <param name="onFinish">終了時に呼ばれる</param>
    public void WhiteIn(Action onFinish)
    {
        fade(1f, 0f, () =>
        {
            onFinish();
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// フェード
    /// </summary>
    /// <param name="from">開始アルファ値</param>
    /// <param name="to">終了アルファ値</param>
    /// <param name="onFinish">終了時に呼ばれる</param>
    private void fade(float from, float to, Action onFinish)
    {
        // The object is activated first, because Unity cannot start a coroutine on an inactive
        // object and the image would not be drawn.
        gameObject.SetActive(true);
        image.canvasRenderer.SetAlpha(from);
        image.CrossFadeAlpha(to, Time, false);
        // Input stays blocked for the fade time and is released before onFinish runs.
        InputBlocker.Instance.Block();
        StartCoroutine(GameUtility.WaitSeconds(() =>
        {
            InputBlocker.Instance.Release();
            onFinish();
        }, Time));
    }
}
