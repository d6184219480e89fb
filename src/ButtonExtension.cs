/*
 * Extension methods for Unity UI buttons. One swaps chosen state sprites and keeps the ones not
 * passed. The other two add a click listener that plays a tap or cancel sound effect through the
 * sound manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Button拡張メソッドのクラス。
/// </summary>
public static class ButtonExtension
{
    public static void ChangeSpriteState(this Button button, Sprite pressedSprite = null, Sprite disabledSprite = null, Sprite highlightedSprite = null) {
        var state = button.spriteState;

        if (pressedSprite != null) {
            state.pressedSprite = pressedSprite;
        }
        if (disabledSprite != null) {
            state.disabledSprite = disabledSprite;
        }
        if (highlightedSprite != null) {
            state.highlightedSprite = highlightedSprite;
        }

        // SpriteState is a struct, so the edited copy takes effect only once it is assigned back.
        button.spriteState = state;
    }

    /// <summary>
    /// ボタンのクリックイベントに、ボタンタップ時のSEの再生を追加する。
    /// </summary>
    public static void AddTapSE(this Button button)
    {
        // Each call adds another listener, so calling this twice plays the sound twice per click.
        button.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlaySE(SE.ButtonTap, false);
        });
    }

    /// <summary>
    /// ボタンのクリックイベントに、ボタンキャンセル用SE再生を追加する<br />
    /// </summary>
    public static void AddCancelSE(this Button button)
    {
        button.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlaySE(SE.ButtonCancel, false);
        });
    }
}
