using System.Collections;
using UnityEngine;
using Donuts;

/// <summary>
/// アクションスカウト/特殊アイコン移動SS
/// </summary>
public class ActionIconMoveAnimation : MonoBehaviour
{
    /// <summary>
    /// 移動開始フレーム
    /// </summary>
    private const float MoveStart = 38;

    /// <summary>
    /// 移動に要するフレーム数
    /// </summary>
    private const float MoveLength = 8;

    /// <summary>
    /// ssデータ
    /// </summary>
    public SsSprite SsSprite;

    /// <summary>
    /// 開始定義: Default
    /// </summary>
    private readonly Vector2 DefaultPosition = new Vector2(-568f, 320f);

    /// <summary>
    /// 開始定義: Slot
    /// </summary>
    private readonly Vector2 SlotPosition = new Vector2(-114f, 320f);

    /// <summary>
    /// Default動きを再生します
    /// </summary>
    /// <param name="startPosition">出現場所</param>
    public void Play(Vector2 startPosition)
    {
        GameUtility.Replay(SsSprite);
        // The end point is moved left by the Ss X offset for the current screen; the slot end
        // point gets no such offset.
        StartCoroutine(move(startPosition, DefaultPosition - new Vector2(ScreenManager.GetSsPositionX(), 0f)));
    }

    /// <summary>
    /// Slot動きを再生します
    /// </summary>
    /// <param name="startPosition">出現場所</param>
    public void PlayForSlot(Vector2 startPosition)
    {
        GameUtility.Replay(SsSprite);
        // Slot playback jumps to MoveStart, so the movement starts at once with no wait.
        SsSprite.AnimFrame = MoveStart;
        StartCoroutine(move(startPosition, SlotPosition));
    }

    /// <summary>
    /// 動き管理
    /// </summary>
    /// <param name="startPosition">出現場所</param>
    /// <param name="endPosition">終着点</param>
    private IEnumerator move(Vector2 startPosition, Vector2 endPosition)
    {
        // The start is offset by DefaultPosition for both modes, which puts both in the same
        // coordinate space.
        startPosition = startPosition + DefaultPosition;
        while (SsSprite.IsPlaying())
        {
            // progress is clamped to 0..1: before frame 38 the icon stays at the start, and from
            // frame 46 on it stays at the end; frame 42 gives 0.5.
            float progress = Mathf.Lerp(0, 1, ((int)SsSprite.AnimFrame - MoveStart) / MoveLength);
            transform.position = Vector2.Lerp(startPosition, endPosition, progress);
            yield return null;
        }
    }
}
