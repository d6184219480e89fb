/*
 * Counts fever time down in whole seconds and shows it as two-digit image text, which switches to
 * a caution style at three seconds or less. FeverTimeManager calls Initialize, then SetTimeCount
 * to load the length, ShowTimer to slide the timer in and StartTimer to begin, and AddTime may
 * extend the time while it runs. Changes to timeRemaining reach the text through a UniRx
 * subscription. When the time is used up, the timer slides back out and its completion handler
 * hands control to FeverTimeManager.FinishFeverTime.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using NetworkModel;

/// <summary>
/// フィーバータイムのタイマーを管理するクラス
/// </summary>
public class FeverTimer : MonoBehaviour
{
    /// <summary>
    /// タイマーの文言の色を変える時間
    /// </summary>
    private const int ChangeToRedColor = 3;

    /// <summary>
    /// フィーバータイムが終了したらタイマーを移動する距離
    /// </summary>
    private const int TimerMoveAmount = 80;

    /// <summary>
    /// フィーバータイマー移動にかける時間
    /// </summary>
    private const float MoveTime = 1.0f;

    /// <summary>
    /// フィーバータイマーの画像
    /// </summary>
    [SerializeField]
    private Image feverTimer;

    /// <summary>
    /// フィーバータイマーの通常色用時間文字列コンポーネント
    /// </summary>
    [SerializeField]
    private ImageString timerNormalText;

    /// <summary>
    /// フィーバータイマーの注意色用時間文字列コンポーネント
    /// </summary>
    [SerializeField]
    private ImageString timerCautionText;

    /// <summary>
    /// フィーバータイムのスポットパラメータのバーコンポーネント（通常）
    /// </summary>
    private Toggle normalToggle;

    /// <summary>
    /// フィーバータイムのスポットパラメータのバーコンポーネント（注意！）
    /// </summary>
    private Toggle cautionToggle;

    /// <summary>
    /// フィーバータイムの機能を管理するクラス
    /// </summary>
    private FeverTimeManager feverTimeManager;

    /// <summary>
    /// フィーバー残り時間
    /// </summary>
    private ReactiveProperty<float> timeRemaining = new ReactiveProperty<float>();

    /// <summary>
    /// フィーバータイムの初期設定を行うメソッド
    /// </summary>
    /// <param name="manager">フィーバータイムの機能を管理するクラス</param>
    public void Initialize(FeverTimeManager manager)
    {
        // The manager is kept so that stopTimer can call FinishFeverTime.
        this.feverTimeManager = manager;
        this.setModel();

        // The timer starts 80 units up and hidden; ShowTimer moves it down by the same amount, and
        // startFeverTime moves it back up at the end.
        this.feverTimer.transform.AddPosition(0, TimerMoveAmount);
        this.feverTimer.gameObject.SetActive(false);
    }

    /// <summary>
    /// フィーバータイムのタイマーのモデルの値を購読する
    /// </summary>
    private void setModel()
    {
        // Runs when timeRemaining changes, whether through SetTimeCount, AddTime or takeTime, and
        // is disposed together with this component through AddTo.
        this.timeRemaining.Subscribe(t =>
            {
                // Text goes to whichever style is currently visible; flooring and D2 turn 7.5 into
                // 07.
                if (this.timerNormalText.gameObject.activeSelf)
                {
                    this.timerNormalText.SetText(Mathf.FloorToInt(t).ToString("D2"));
                }
                else
                {
                    this.timerCautionText.SetText(Mathf.FloorToInt(t).ToString("D2"));
                }

                // At 3 or less the caution text replaces the normal one; above 3, including after
                // AddTime pushes the time back up, the normal text returns.
                if (t <= ChangeToRedColor)
                {
                    this.changeImageString(this.timerNormalText, this.timerCautionText, t);
                }
                else
                {
                    this.changeImageString(this.timerCautionText, this.timerNormalText, t);
                }
            }).AddTo(this);
    }

    /// <summary>
    /// フィーバータイム中のタイムをセットするメソッド
    /// </summary>
    /// <param name="time">残り時間</param>
    public void SetTimeCount(float time)
    {
        this.timeRemaining.Value = time;
    }

    /// <summary>
    /// フィーバータイムの制限時間を増やすメソッド
    /// </summary>
    /// <param name="value">加算する時間</param>
    public void AddTime(float value)
    {
        // Called from fever icon callbacks; time added during the countdown keeps startFeverTime
        // looping longer.
        this.timeRemaining.Value += value;
    }

    /// <summary>
    /// フィーバータイマーを表示するiTweenする
    /// </summary>
    public void ShowTimer()
    {
        this.feverTimer.gameObject.SetActive(true);
        // MoveAdd moves this component's GameObject, which reverses the offset applied in
        // Initialize.
        iTween.MoveAdd(gameObject, iTween.Hash(
            "y", -TimerMoveAmount,
            "time", MoveTime,
            "easeType", iTween.EaseType.easeOutQuart));
    }

    /// <summary>
    /// フィーバータイマーを計測を始める
    /// </summary>
    public void StartTimer()
    {
        StartCoroutine(this.startFeverTime());
    }

    /// <summary>
    /// フィーバータイム時間を計測するコルーチンメソッド
    /// </summary>
    /// <returns>何もしない</returns>
    private IEnumerator startFeverTime()
    {
        // Takes a second and then waits one, so a 10-second count shows 09 right away; the loop
        // ends after the tick that leaves no positive time.
        while (this.timeRemaining.Value > 0)
        {
            this.takeTime(1f);

            yield return new WaitForSeconds(1f);
        }

        // iTween calls stopTimer by name on this GameObject when the slide ends, so stopTimer is
        // reached only through this string.
        iTween.MoveAdd(gameObject, iTween.Hash(
            "y", TimerMoveAmount,
            "time", MoveTime,
            "easeType", iTween.EaseType.easeOutQuart,
            "oncomplete", "stopTimer",
            "oncompletetarget", gameObject));
    }

    /// <summary>
    /// タイマーの文言の色を変更するメソッド
    /// </summary>
    /// <param name="from">文言の色を変更したいコンポーネント</param>
    /// <param name="to">文言の色を変更したいコンポーネント</param>
    /// <param name="value">変更したいときの時間を指定する値</param>
    private void changeImageString(ImageString from, ImageString to, float value)
    {
        // Hides the outgoing style only if it is shown, then shows the incoming one with the same
        // floored two-digit text.
        if (from.gameObject.activeSelf)
        {
            from.gameObject.SetActive(false);
        }

        to.gameObject.SetActive(true);
        to.SetText(Mathf.FloorToInt(value).ToString("D2"));
    }

    /// <summary>
    /// フィーバーの残り時間（減らす時間を指定）
    /// </summary>
    /// <param name="value">減らす時間</param>
    private void takeTime(float value)
    {   
        // Called with 1 each second from startFeverTime.
        if (this.timeRemaining.Value < value || value < 0)
        {
            this.timeRemaining.Value = 0;
        }

        this.timeRemaining.Value -= value;
    }

    /// <summary>
    /// フィーバーの時間を止める
    /// </summary>
    private void stopTimer()
    {
        // Hides the timer and ends the fever phase, which sends the totals and opens the result
        // popup.
        this.feverTimer.gameObject.SetActive(false);
        this.feverTimeManager.FinishFeverTime();
    }
}
