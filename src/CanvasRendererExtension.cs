/*
 * Fades a CanvasRenderer's alpha linearly between two values over a given number of seconds. The
 * work runs as a coroutine on the MonoBehaviour held in the config. The config clamps both alphas
 * to 0–1 and may carry a callback that runs once the fade ends.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// CanvasRendererのフェードを実行
/// </summary>
public static class CanvasRendererExtension
{
    /// <summary>
    /// CanvasRendererのフェードを実行、依存スクリプトから参照できるデータはMonoBehaviourにキャストできるものに限る
    /// </summary>
    public static void FadeAlpha(this CanvasRenderer self, CanvasRendererFadeConfig config)
    {
        config.Target.StartCoroutine(fadeAlpha(self, config));
    }

    private static IEnumerator fadeAlpha(this CanvasRenderer self, CanvasRendererFadeConfig config)
    {
        // t grows by each frame's delta time. For example, From 0, To 1 and Duration 0.5 give
        // alpha 0.2 at t = 0.1. A Duration of zero or less skips the loop entirely.
        for (var t = 0f; t < config.Duration; t += Time.deltaTime)
        {
            var alpha = config.From + (config.To - config.From) * (t / config.Duration);
            self.SetAlpha(alpha);
            yield return null;
        }
        // Sets the exact end value, because the last loop step stops short of To.
        self.SetAlpha(config.To);
        if (config.Callback != null) config.Callback();
    }
}

public class CanvasRendererFadeConfig
{
    /// <param name="from">（開始時点のalpha値 / 0 ~ 1）</param>
    /// <param name="to">（終了時点のalpha値 / 0 ~ 1）</param>
    /// <param name="duration">（フェードにかける秒数 / 単位: 秒）</param>
    /// <param name="target">（コルーチンを実行するオブジェクト / MonoBehaviourコンポーネント）</param>
    /// <param name="callback">（終了後のコールバック関数）</param>
    public CanvasRendererFadeConfig(float from, float to, float duration, MonoBehaviour target, Action callback = null)
    {
        From = Mathf.Clamp(from, 0, 1);
        To = Mathf.Clamp(to, 0, 1);
        Duration = duration;
        Target = target;
        Callback = callback;
    }

    public float From { get; private set; }
    public float To { get; private set; }
    public float Duration { get; private set; }
    public MonoBehaviour Target { get; private set; }
    public Action Callback { get; private set; }
}
