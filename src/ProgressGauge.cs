/*
 * Shows a spot's progress as a number and as a horizontal bar scaled against a maximum of 100.
 * InitGauge sets the starting value without animation. SetGaugeData then treats each response's
 * addProgress as the new value: it updates the number at once and tweens the bar from the previous
 * value through onUpdateGauge, which iTween calls by name.
 */
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;
using System;

/// <summary>
/// プログレスゲージを管理するクラス
/// </summary>
public class ProgressGauge : MonoBehaviour
{
    /// <summary>
    /// プログレスを変化させる際のフレーム数を表す定数
    /// </summary>
    private const int DurationFrame = 15;

    /// <summary>
    /// プログレスを変化させる際の時間を表す定数
    /// </summary>
    private const float DurationTime = 0.5f;

    /// <summary>
    /// プログレスの最大値を表す定数
    /// </summary>
    private const long MaxProgress = 100;

    /// <summary>
    /// プログレスゲージのオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject gauge;

    /// <summary>
    /// プログレスのタイトルのテキスト
    /// </summary>
    [SerializeField]
    public Text Title;

    /// <summary>
    /// プログレスのパラメータのText
    /// </summary>
    [SerializeField]
    public Text ParamText;

    /// <summary>
    /// 現在のプログレスを表す値
    /// </summary>
    private long nowProgress;

    /// <summary>
    /// 古いプログレスを表す値
    /// </summary>
    private long oldProgress;

    /// <summary>
    /// プログレスを初期化するメソッド
    /// </summary>
    /// <param name="model">ResScoutMainレスポンスで使用しているmodel</param>
    public void InitGauge(IResScout model)
    {
        // ゲージの値設定
        this.nowProgress = model.Progress;
        // Old and current values start equal, so the first SetGaugeData tweens from the initial
        // value.
        this.oldProgress = this.nowProgress;

        // The text shows the raw value while the bar is clamped to 0 to 100, so a progress of 150
        // reads 150 with a full bar at scale 1.
        this.ParamText.text = this.nowProgress.ToString();

        // ゲージのタイトル設定
        this.Title.text = MessageManager.GetMessage(MessageID.ScoutSpotProgress);

        // 画像のゲージ開始値設定
        // MAXプログレスだけど、ゲージ開始値はプログレス通りに設定
        var clampedProgress = Mathf.Clamp((float)this.nowProgress, 0, (float)MaxProgress);

        // ゲージ開始値
        this.gauge.transform.SetLocalScaleX(clampedProgress / MaxProgress);
    }

    /// <summary>
    /// スポットのゲージの情報を設定するメソッド
    /// </summary>
    /// <param name="model">スポットのアクションレスポンスで使用するmodel</param>
    public void SetGaugeData(ResScoutCheck model)
    {
        // addProgress replaces the current value rather than being added to it, and the previous
        // value becomes the tween's starting point.
        this.oldProgress = this.nowProgress;

        this.nowProgress = model.addProgress;
        var fracion = int.Parse(this.ParamText.text);
        fracion = (int)this.nowProgress;

        // The number jumps to the new value at once while the bar animates over half a second.
        this.ParamText.text = fracion.ToString();

        // iTween calls onUpdateGauge by name on this GameObject with each interpolated value.
        iTween.ValueTo(this.gauge, iTween.Hash(
        "from", (float)this.oldProgress,
        "to", (float)this.nowProgress,
        "onupdate", "onUpdateGauge",
        "onupdatetarget", gameObject,
        "time", DurationTime));
    }

    /// <summary>
    /// プログレスをゲージに設定するメソッド
    /// </summary>
    /// <param name="value">現在のプログレス</param>
    private void onUpdateGauge(float value)
    {
        // Values of 100 or more are ignored, so the bar keeps the last scale below full; a value
        // of 50 gives a scale of 0.5.
        if (value < MaxProgress)
        {
            this.gauge.transform.SetLocalScaleX(value / MaxProgress);
        }
    }
}
