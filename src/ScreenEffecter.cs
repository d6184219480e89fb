using System;
using System.Collections;
using Donuts.Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 全画面に関わるエフェクトを扱うクラス
/// </summary>
public class ScreenEffecter : MonoBehaviour
{
    /// <summary>フラッシュ効果の標準継続時間</summary>
    public const float FlashDuration = 0.2f;

    /// <summary>フェード効果の標準継続時間</summary>
    public const float FadeDuration = 1.2f;

    /// <summary>フィルター効果の標準透明度</summary>
    public const float FilterAlpha = 0.4f;

    /// <summary>シェイク効果の標準実行フレーム数</summary>
    public const int ShakeFrameCount = 20;

    [SerializeField]
    private Image filter;

    private RawImage screenImage;
    private Transform shakeTransform;
    private Vector3 shakeStartPosition;

    /// <summary>エフェクトが終わったときに実行される処理</summary>
    public event Action Callback;

    private void Awake()
    {
        this.screenImage = base.GetComponent<RawImage>();
    }

    #region 画面効果

    /// <summary>
    /// 赤いフラッシュをかける
    /// </summary>
    /// <param name="duration">フラッシュの持続時間(秒)</param>
    public void FlashRed(float duration = ScreenEffecter.FlashDuration)
    {
        this.Flash(Color.red, duration);
    }

    /// <summary>
    /// 黄色いフラッシュをかける
    /// </summary>
    /// <param name="duration">フラッシュの持続時間(秒)</param>
    public void FlashYellow(float duration = ScreenEffecter.FlashDuration)
    {
        this.Flash(Color.yellow, duration);
    }

    /// <summary>
    /// 白いフラッシュをかける
    /// </summary>
    /// <param name="duration">フラッシュの持続時間(秒)</param>
    public void FlashWhite(float duration = ScreenEffecter.FlashDuration)
    {
        this.Flash(Color.white, duration);
    }

    /// <summary>
    /// 指定色のフラッシュをかける
    /// </summary>
    /// <param name="color">フラッシュ色</param>
    /// <param name="duration">フラッシュの持続時間(秒)</param>
    public void Flash(Color color, float duration = ScreenEffecter.FlashDuration)
    {
        this.Show();
        this.screenImage.color = color;

        // The image is shown at full alpha and faded from 1 to 0 over the duration, so the colour
        // flashes on and then clears.
        // The callback fires when the fade ends, and is then cleared so it runs once.
        CanvasRendererFadeConfig config = new CanvasRendererFadeConfig(1f, 0f, duration, this, this.onFinish);
        this.screenImage.canvasRenderer.FadeAlpha(config);
    }

    /// <summary>
    /// 画面を揺らす
    /// </summary>
    /// <param name="transform">シェイクを実行するコンポーネント</param>
    /// <param name="frameCount">実行するフレーム数</param>
    public void Shake(Transform transform, int frameCount = ScreenEffecter.ShakeFrameCount)
    {
        this.shakeTransform = transform;
        // The coroutine is given the stored transform so StopPrevious can later reset the same
        // one.
        this.StartCoroutine(this.shake(this.shakeTransform, frameCount));
        this.Hide();

        // The callback runs at once while the shake is still going on frame by frame.
        this.onFinish();
    }

    private IEnumerator shake(Transform transform, int frameCount)
    {
        this.shakeStartPosition = transform.localPosition;
        for (int i = 0; i < frameCount; i++)
        {
            // Each frame offsets left by 0 to 20 units and up by 0 to 20 units, so the screen
            // jitters toward the upper left only.
            float shakeX = -(UnityEngine.Random.value * 20);
            float shakeY = UnityEngine.Random.value * 20;
            transform.SetLocalPosition(shakeX, shakeY);
            yield return null;
        }
        // This restores the local position the transform had before the shake began.
        transform.localPosition = this.shakeStartPosition;
    }

    /// <summary>
    /// 画面をクロスフェードさせる
    /// </summary>
    /// <param name="image">クロスフェード対象の画像</param>
    /// <param name="fadeImage">フェード用の画像</param>
    /// <param name="texture">クロスフェードさせて表示する画像のTexture</param>
    public void CrossFade(RawImage image, RawImage fadeImage, Texture texture)
    {
        // If the texture is already showing, nothing fades and the callback still runs, so callers
        // always get their callback.
        if (image.texture == texture)
        {
            this.onFinish();
            return;
        }

        // The old texture is copied onto the fade image before the swap so it can fade out on top
        // of the new one.
        fadeImage.texture = image.texture;
        fadeImage.SetNativeSize();

        CanvasRendererFadeConfig config = new CanvasRendererFadeConfig(1f, 0f, FadeDuration, fadeImage, this.onFinish);
        fadeImage.canvasRenderer.FadeAlpha(config);

        // The new texture is set at once; the crossfade only comes from the overlay fading from 1
        // to 0.
        image.texture = texture;
    }

    /// <summary>
    /// 画面をスライドインさせる
    /// </summary>
    /// <param name="duration">効果の時間</param>
    public void SlideIn(float duration = FadeDuration)
    {
        float width = this.screenImage.rectTransform.rect.width;
        // The panel starts one screen width to the right and moves linearly back to the origin.
        // For example, at width 1136 it slides from x=1136 to 0.
        this.transform.AddLocalPositionX(width);

        this.screenImage.color = Color.black;
        this.Show();

        // iTween calls onFinish by name through SendMessage, so renaming that method stops the
        // callback without any compile error.
        iTween.MoveTo(
            base.gameObject,
            iTween.Hash(
                "position",
                Vector3.zero,
                "time",
                duration,
                "easeType",
                iTween.EaseType.linear,
                "oncomplete",
                "onFinish"));
    }

    /// <summary>
    /// 画面をスライドアウトさせる
    /// </summary>
    /// <param name="duration">効果の時間</param>
    public void SlideOut(float duration = FadeDuration)
    {
        this.Show();

        float width = this.screenImage.rectTransform.rect.width;
        this.screenImage.color = Color.black;
        // Alpha is forced to 1 so the black panel is visible the whole time it slides out.
        this.screenImage.canvasRenderer.SetAlpha(1f);

        // This moves left by the width relative to the current position, so the panel must start
        // at the origin to end fully off screen.
        iTween.MoveAdd(
            base.gameObject,
            iTween.Hash(
                "x",
                -width,
                "time",
                duration,
                "easeType",
                iTween.EaseType.linear,
                "oncomplete",
                "slideOutCallback"));
    }

    private void slideOutCallback()
    {
        this.Hide();
        // The position is reset so the next SlideIn or SlideOut starts from the origin.
        this.transform.position = Vector3.zero;

        this.onFinish();
    }

    /// <summary>
    /// 白いフェードアウトをかける
    /// </summary>
    /// <param name="duration">効果の時間</param>
    public void WhiteOut(float duration = ScreenEffecter.FadeDuration)
    {
        this.Fade(Color.white, 1f, duration);
    }

    /// <summary>
    /// 白いフェードインをかける
    /// </summary>
    /// <param name="duration">効果の時間</param>
    public void WhiteIn(float duration = ScreenEffecter.FadeDuration)
    {
        this.Fade(Color.white, 0f, duration);
    }

    /// <summary>
    /// 黒いフェードインをかける（画面が消える）
    /// </summary>
    /// <param name="duration">効果の時間</param>
    public void FadeIn(float duration = ScreenEffecter.FadeDuration)
    {
        this.Fade(Color.black, 0f, duration);
    }

    /// <summary>
    /// 黒いフェードアウトをかける（画面が現れる）
    /// </summary>
    /// <param name="duration">効果の時間</param>
    public void FadeOut(float duration = ScreenEffecter.FadeDuration)
    {
        this.Fade(Color.black, 1f, duration);
    }

    /// <summary>
    /// 指定色のフェードをかける
    /// </summary>
    /// <param name="color">フェードアウト色</param>
    /// <param name="alpha">透明度の変化</param>
    /// <param name="duration">効果の時間</param>
    public void Fade(Color color, float alpha, float duration = ScreenEffecter.FadeDuration)
    {
        this.Show();
        this.screenImage.color = color;

        // Alpha goes from 1-alpha to alpha: 1 gives a fade from 0 to 1 (covering), and 0 gives a
        // fade from 1 to 0 (revealing).
        CanvasRendererFadeConfig config = new CanvasRendererFadeConfig(1f - alpha, alpha, duration, this, this.onFinish);
        this.screenImage.canvasRenderer.FadeAlpha(config);
    }

    /// <summary>
    /// セピアフィルターをかける
    /// </summary>
    /// <param name="alpha">適用する画像の透明度</param>
    public void FilterSepia(float alpha = ScreenEffecter.FilterAlpha)
    {
        this.Filter(new Color(0.44f, 0.26f, 0.08f), alpha);
    }

    /// <summary>
    /// グレーフィルターをかける
    /// </summary>
    /// <param name="alpha">適用する画像の透明度</param>
    public void FilterGray(float alpha = ScreenEffecter.FilterAlpha)
    {
        this.Filter(Color.gray, alpha);
    }

    /// <summary>
    /// 指定色のフィルターをかける
    /// </summary>
    /// <param name="color">フィルターの色</param>
    /// <param name="alpha">適用する画像の透明度</param>
    public void Filter(Color color, float alpha = ScreenEffecter.FilterAlpha)
    {
        // The full-screen image is hidden so only the tinted filter is drawn; the filter stays
        // until HideFilter or StopPrevious.
        this.Hide();

        this.filter.gameObject.SetActive(true);
        this.filter.color = color;
        this.filter.canvasRenderer.SetAlpha(alpha);
        this.onFinish();
    }

    /// <summary>
    /// 画面を表示する
    /// </summary>
    public void Show()
    {
        this.screenImage.canvasRenderer.SetAlpha(1);
    }

    /// <summary>
    /// 画面を非表示にする
    /// </summary>
    public void Hide()
    {
        this.screenImage.canvasRenderer.SetAlpha(0);
    }

    /// <summary>
    /// フィルターを非表示にする
    /// </summary>
    public void HideFilter()
    {
        this.filter.gameObject.SetActive(false);
    }

    /// <summary>
    /// 実行中の効果を止める
    /// </summary>
    public void StopPrevious()
    {
        // This stops shake coroutines and iTween slides, but canvas-renderer fades already started
        // keep running.
        this.StopAllCoroutines();
        iTween.Stop(this.gameObject);
        this.HideFilter();
        this.Hide();

        if (this.shakeTransform != null)
        {
            this.shakeTransform.localPosition = this.shakeStartPosition;
            this.shakeTransform = null;
        }
    }

    #endregion 画面効果

    /// <summary>
    /// 画面効果終了時に呼ぶメソッド
    /// </summary>
    private void onFinish()
    {
        if (this.Callback != null)
        {
            this.Callback();
        }

        // The callback is cleared after every effect, so it has to be set again before each effect
        // that needs one.
        this.Callback = null;
    }
}
