/*
 * Drives the text window's menu button through three states and shows or hides the text area, its
 * text and the four control buttons to match. Initialize hooks toggleMenuButton to clicks, and
 * each click moves WindowOpen to MenuOpen to AllClose and back to WindowOpen, then swaps the menu
 * button's sprites for the new state. OpenTextWindow also returns to WindowOpen and calls
 * TextWindowOpenCallback, which must be assigned before it runs.
 */
using System;
using System.Collections.Generic;
using Donuts.Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スキップ、早送り、オート、ログ、メニューボタンの挙動決めるクラスだよい。
/// </summary>
public class AdvControlButtonManager : MonoBehaviour
{
    public Action TextWindowOpenCallback;

    /// <summary>
    /// メニューが閉じた時に呼ぶコールバック
    /// </summary>
    private Action onCloseAll;

    [SerializeField] private GameObject textArea;
    [SerializeField] private GameObject text;
    [SerializeField] private Button menuButton;
    /// <summary>
    /// Order must match the Buttons enum: Skip, FastForward, Auto, Log at indices 0 to 3.
    /// </summary>
    [SerializeField] private List<Button> buttons;
    /// <summary>
    /// Indexed by the MenuButtonState value, so it needs three entries in WindowOpen, MenuOpen,
    /// AllClose order.
    /// </summary>
    [SerializeField] private SpriteStateSet[] spriteStateSets;

    [Serializable]
    private class SpriteStateSet
    {
        public Sprite NormalSprite;
        public Sprite PressedSprite;
    }

    public enum MenuButtonState
    {
        WindowOpen,
        MenuOpen,
        AllClose
    }

    public enum Buttons
    {
        Skip,
        FastForward,
        Auto,
        Log,
    }

    public Button SkipButton { get { return buttons[0]; } }
    public Button FastForwardButton { get { return buttons[1]; } }
    public Button AutoButton { get { return buttons[2]; } }
    public Button LogButton { get { return buttons[3]; } }
    public Button MenuButton { get { return menuButton; } }
    /// <summary>
    /// Starts at WindowOpen, the enum's zero value.
    /// </summary>
    public MenuButtonState MenuButtonCurrentState { get; private set; }

    public bool IsClosed { get { return MenuButtonCurrentState == MenuButtonState.AllClose; } }

    /// <summary>
    /// ボタンにSEをつける処理やボタンの機能を設定します。
    /// </summary>
    public void Initialize(Action onCloseAll)
    {
        //ボタンにタップSEをつける
        buttons.ForEach(b => b.AddTapSE());
        menuButton.AddTapSE();
        // Each call adds another listener, so calling Initialize twice would advance two states
        // per click.
        menuButton.onClick.AddListener(toggleMenuButton);
        this.onCloseAll = onCloseAll;
    }

    /// <summary>
    /// 今の状態に応じたメニューボタンの処理を行います。
    /// </summary>
    private void toggleMenuButton()
    {
        switch (MenuButtonCurrentState)
        {

            // MenuOpenに状態を変えるボタンの機能
            case MenuButtonState.WindowOpen:
                MenuButtonCurrentState = MenuButtonState.MenuOpen;
                buttons.ForEach(b => b.gameObject.SetActive(true));
                break;

            //AllCloseに状態を変えるボタンの機能
            case MenuButtonState.MenuOpen:
                MenuButtonCurrentState = MenuButtonState.AllClose;
                textArea.SetActive(false);
                text.SetActive(false);
                buttons.ForEach(b => b.gameObject.SetActive(false));
                // Invoked without a null check, so Initialize must have received a callback.
                onCloseAll();
                break;

            case MenuButtonState.AllClose:
                OpenTextWindow();
                break;
        }

        //状態によって画像を変えます。
        changeSpriteState();
    }

    /// <summary>
    /// 現在の状態に応じて、ボタンの見た目を変えます。
    /// </summary>
    private void changeSpriteState()
    {
        SpriteStateSet spriteSet = spriteStateSets[(int)MenuButtonCurrentState];
        menuButton.image.sprite = spriteSet.NormalSprite;
        menuButton.ChangeSpriteState(spriteSet.PressedSprite);
    }

    /// <summary>
    /// テキストウィンドウの表示時に使われるもの
    /// </summary>
    public void OpenTextWindow()
    {
        MenuButtonCurrentState = MenuButtonState.WindowOpen;
        textArea.SetActive(true);
        text.SetActive(true);
        TextWindowOpenCallback();
    }

    /// <summary>
    /// ボタンの表示ON,OFFの切り替え
    /// </summary>
    public void Toggle(bool isActive)
    {
        // Only visibility changes here; MenuButtonCurrentState and the sprites are left as they
        // were.
        gameObject.SetActive(isActive);
        text.gameObject.SetActive(isActive);
        textArea.gameObject.SetActive(isActive);
    }
}
