/*
 * Holds a login bonus result and a callback. Check either shows the bonus popup and runs the
 * callback when it closes, or runs the callback at once. SetData must come before Check.
 */
using System;
using UnityEngine;
using Donuts;

/// <summary>
/// マイページ/ログイン報酬付与クラス
/// </summary>
public class MyPageLoginBonus : MonoBehaviour
{
    /// <summary>
    /// ポップアップのタイトル画像
    /// </summary>
    [SerializeField]
    private Sprite popupTitle;

    /// <summary>
    /// ログインボーナスデータ
    /// </summary>
    private NetworkModel.LoginBonus loginBonus;

    /// <summary>
    /// ポップアップを閉じた時のコールバック
    /// </summary>
    private Action callback;

    /// <summary>
    /// データ取得時の処理
    /// </summary>
    /// <param name="res">ログインボーナスデータ</param>
    /// <param name="callback">コールバック</param>
    public void SetData(NetworkModel.LoginBonus res, Action callback)
    {
        loginBonus = res;
        this.callback = callback;
    }

    /// <summary>
    /// ログインボーナス付与判定を行う
    /// </summary>
    public void Check()
    {
        if (loginBonus.getBonus)
        {
            BasePopUp<SimplePopup>.CreateInstance(
                popup =>
                {
                    // The delegate held at this moment is attached, so a later SetCallBack does
                    // not affect a popup that is already open.
                    popup.OnClose += callback;
                    popup.AddTitle(popupTitle);
                    popup.AddLoginBonusArea(loginBonus);
                }, PopUpAlphaType.Dark);
        }
        else
        {
            callback();
        }
    }

    /// <summary>
    /// ログインボーナスのコールバックを登録する
    /// </summary>
    public void SetCallBack(Action callback)
    {
        // Replaces the callback given to SetData.
        this.callback = callback;
    }
}
