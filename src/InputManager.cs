/*
 * Turns the current touches into left and right input flags each frame, split at the middle of the
 * screen width. UpdateState must be called once per frame before the flags are read, because it
 * clears and rebuilds all of them. A touch that begins on the right half near the pause button
 * sets PauseStart instead of the right flags.
 */
using UnityEngine;

/// <summary>入力管理</summary>
public class InputManager
{
    /// <summary>
    /// This value is compared with a squared distance, so the pause area is a circle of radius 50
    /// world units around the button.
    /// </summary>
    private const float PauseButtonSize = 2500f;

    /// <summary>ポーズボタンのワールド座標</summary>
    private Vector3 pauseButtonPos;

    public InputManager(Vector3 pauseButtonPos)
    {
        this.pauseButtonPos = pauseButtonPos;
    }

    /// <summary>ポーズボタンの入力が始まった</summary>
    public bool PauseStart { get; private set; }
    /// <summary>左の入力への反応</summary>
    public bool Left { get; private set; }
    /// <summary>右の入力への反応</summary>
    public bool Right { get; private set; }
    /// <summary>左を押した</summary>
    public bool LeftStart { get; private set; }
    /// <summary>右を押した</summary>
    public bool RightStart { get; private set; }
    /// <summary>左右どちらかへの入力への反応</summary>
    public bool Any { get { return Left || Right; } }
    /// <summary>左右どちらかへの入力が始まった</summary>
    public bool AnyStart { get { return LeftStart || RightStart; } }

    /// <summary>
    /// 入力状況を更新する
    /// </summary>
    public void UpdateState()
    {
        Left = false;
        Right = false;
        LeftStart = false;
        RightStart = false;
        PauseStart = false;

        Touch[] touches = Input.touches;
        for (int i = 0; i < touches.Length; ++i)
        {
            // A touch exactly at half the width counts as right.
            bool isLeft = (touches[i].position.x < ScreenManager.Width / 2);

            if (isLeft)
            {
                // 左画面
                if (touches[i].phase == TouchPhase.Began) LeftStart = true;
                Left = true;
            }
            else
            {
                // 右画面
                if (touches[i].phase == TouchPhase.Began)
                {
                    // 入力開始時はポーズボタンがあるか調べる
                    checkPause(touches[i].position);
                    // A touch that starts a pause sets neither RightStart nor Right in that frame.
                    if (PauseStart) continue;
                    RightStart = true;
                }
                Right = true;
            }
        }
    }

    private void checkPause(Vector3 pos)
    {
        // 入力位置とポーズボタンの距離は定数以下か調べる
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(pos) - pauseButtonPos;
        // The conversion to Vector2 drops z, so only the x and y distance count.
        PauseStart = (Vector2.SqrMagnitude(worldPos) < PauseButtonSize);
    }
}
