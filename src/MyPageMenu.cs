using UnityEngine;
using UnityEngine.UI;
using Donuts;
using Donuts.Common;

/// <summary>
/// マイページ/メニュー管理
/// </summary>
/// <remarks>
/// 音再生対応は各ボタンのスクリプトが行っている
/// </remarks>
public class MyPageMenu : MonoBehaviour
{
    /// <summary>
    /// アクションごとのボタン配列
    /// </summary>
    private int[] actions = new int[]
    {
        22, 3, 5, 6, 13, 18, 10,
        100004, 34, 15,
        100002, 100001, 17, 100005, 16
    };

    /// <summary>
    /// 移動時の時間
    /// </summary>
    private const float MoveTime = 0.1f;

    /// <summary>
    /// 非表示時の位置
    /// </summary>
    private const float HideY = -640f;

    /// <summary>
    /// 背景
    /// </summary>
    [SerializeField]
    private Button outside;

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    [SerializeField]
    private Button close;

    /// <summary>
    /// 各ボタン
    /// </summary>
    [SerializeField]
    private Button[] buttons;

    /// <summary>
    /// メニュー各ボタンにリスナーとして遷移先を登録
    /// </summary>
    public void Initialize(MyPageManager manager)
    {
        close.AddCancelSE();
        close.onClick.AddListener(Hide);
        outside.onClick.AddListener(Hide);
        // The loop uses buttons.Length, so it must not exceed the number of actions or indexing
        // fails.
        for (int i = 0; i < buttons.Length; ++i)
        {
            if (actions[i] > 100000) {
                WebViewID id = (WebViewID)actions[i];
                buttons[i].onClick.AddListener(() => WebViewManager.Instance.Open(id));
            }
            else {
                SubScene s = (SubScene)actions[i];
                buttons[i].onClick.AddListener(() => SceneManager.Instance.LoadSubScene(s));
            }
            buttons[i].AddTapSE();
        }
    }

    /// <summary>
    /// メニューを表示する
    /// </summary>
    public void Show()
    {
        // The invite button shows only when the session holds an invite banner path.
        bool isInviteSucceeded = Player.Instance.GetSession<string>(SessionKey.InviteBannerPath) != null;
        int index = actions.FirstIndexOf(a => a == (int)WebViewID.Invite);
        buttons[index].gameObject.SetActive(isInviteSucceeded);
        moveTo(0);
    }

    /// <summary>
    /// メニューを非表示にする
    /// </summary>
    public void Hide()
    {
        moveTo(HideY);
    }

    /// <summary>
    /// すぐに非表示にする
    /// </summary>
    public void HideImmediately()
    {
        // This jumps straight to the hidden position with no tween, which Hide uses on scene exit.
        transform.SetPositionY(HideY);
    }

    /// <summary>
    /// メニューをY値のところに移動する
    /// </summary>
    /// <param name="y">移動先</param>
    private void moveTo(float y)
    {
        iTween.MoveTo(
            gameObject,
            iTween.Hash(
            "y", y,
            "time", MoveTime,
            "easeType", iTween.EaseType.linear));
    }
}
