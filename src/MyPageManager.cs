/*
 * Loads the my-page scene. Start sends the my-page request; on success it stores the response,
 * decides what runs when the page appears, and calls Show. The cut-in scenario, a once-per-session
 * news web view and the login bonus check are chained so that the bonus comes after whichever of
 * the others applies. Show copies the response into the player, initializes the child components
 * and hands each one its part of the response.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using Donuts.Common;
using Donuts.Network;

/// <summary>
/// マイページ管理
/// </summary>
public class MyPageManager : MainSceneBase
{
    /// <summary>
    /// 下部メニュー
    /// </summary>
    [SerializeField]
    public MyPageMenu Menu;

    /// <summary>
    /// キャラ
    /// </summary>
    [SerializeField]
    private MyPageChara chara;

    /// <summary>
    /// ステータス表示
    /// </summary>
    [SerializeField]
    private MyPageStatus status;

    /// <summary>
    /// お知らせ
    /// </summary>
    [SerializeField]
    private MyPageInformation info;

    /// <summary>
    /// マイページのボタンたち
    /// </summary>
    [SerializeField]
    private MyPageButtons buttons;

    /// <summary>
    /// レイアウト管理クラス
    /// </summary>
    [SerializeField]
    private MyPageLayoutManager layoutManager;

    /// <summary>
    /// ログイン報酬管理クラス
    /// </summary>
    [SerializeField]
    private MyPageLoginBonus loginBonus;

    /// <summary>
    /// レイドアイコン
    /// </summary>
    [SerializeField]
    private BossAppearIcon bossIcon;

    /// <summary>
    /// PVPアイコン
    /// </summary>
    [SerializeField]
    private PvpOpenIcon pvpIcon;

    /// <summary>
    /// パフォアイコン
    /// </summary>
    [SerializeField]
    private PerforMatchOpenIcon perforMatchIcon;

    /// <summary>
    /// イベントアイコン
    /// </summary>
    [SerializeField]
    private EventWebviewIcon eventIcon;

    /// <summary>
    /// マイページリクエストのレスポンス
    /// </summary>
    private NetworkModel.ResMyPage res;

    /// <summary>
    /// 背景ファイル名
    /// </summary>
    protected override string backgroundByFileName
    {
        get
        {
            // Uses the saved background ID, defaulting to 0, and falls back to the first
            // background when no entry has that ID.
            int id = SaveManager.GetInt("BackgroundID", 0);
            var backgrounds = Player.Instance.Backgrounds;
            return (backgrounds.FirstOrDefault(b => b.id == id) ?? backgrounds[0]).filename;
        }
    }

    /// <summary>
    /// Startの処理
    /// </summary>
    private void Start()
    {
        var request = makeSceneRequest<NetworkModel.ResMyPage>();
        request.OnSuccess += res =>
        {
            this.res = res;
            NetworkModel.ScenarioCutin scenario = res.loginBonus.scenarioCutin;
            if (scenario != null)
            {
                // The scenario runs when the page is shown. Afterwards the login bonus check runs
                // directly if the web view was already shown this session; otherwise the web view
                // opens and leads into the check.
                onShow += () => scenario.CheckScenarioType(
                    scenario.scriptFirstNum,
                    scenario.scriptSecondNum,
                    scenario.scriptThirdNum,
                    () =>
                    {
                        if (Player.Instance.GetSession<bool>(SessionKey.FirstWebviewDisplayed)) {
                            loginBonus.Check();
                        }
                        else {
                            showWebView();
                        }
                    });
            }
            else if (!Player.Instance.GetSession<bool>(SessionKey.FirstWebviewDisplayed)) {
                // With no scenario and no web view shown yet this session, the web view opens at
                // once, before Show.
                showWebView();
            }
            else {
                // When there is no scenario and the web view was already shown, only the login
                // bonus check runs on show.
                onShow += loginBonus.Check;
            }
            ResourceManager.Instance.TrackFirstDownload();
            Show();
        };
        StartCoroutine(request.Connect());
    }

    /// <summary>
    /// ニュースWebviewを表示
    /// </summary>
    private void showWebView() {
        // The flag is set before opening, so later my-page loads in this session take the paths
        // that skip the web view.
        Player.Instance.SetSession(SessionKey.FirstWebviewDisplayed, true);
        WebViewManager.Instance.Open(
            WebViewID.News,
            (isSceneTo, onRecieveAction) =>
            {
                // When the web view leads to another scene, its action becomes the login bonus
                // callback and runs after the bonus is handled; otherwise the action runs right
                // away.
                if (isSceneTo) {
                    loginBonus.SetCallBack(onRecieveAction);
                }
                else {
                    onRecieveAction();
                }
                loginBonus.Check();
        });
    }
    /// <summary>
    /// マイページを表示する
    /// </summary>
    public override void Show()
    {
        gameObject.SetActive(true);
        SoundManager.Instance.PlayBGM(BgmID.MyPage);

        // Player status is updated before initializeComponents because MyPageStatus.Initialize
        // reads the level and coin from it.
        Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);
        Player.Instance.UpdateBackgrounds(res.background);
        initializeComponents();

        status.SetData(res);
        // info queues its carousel setup on initTask.
        info.SetData(res, initTask);
        chara.SetData(res, initTask);
        bossIcon.SetBlink(res.raidBattle);
        pvpIcon.SetBlink(res.openEventType);
        perforMatchIcon.SetBlink(res.openEventType);
        eventIcon.SetUrl(res.openEventType, res.openEventUrl, initTask);
        // The default callback resets the character message once the login bonus flow ends.
        loginBonus.SetData(res.loginBonus, () => chara.ChangeMessage(MyPageChara.MessageType.Default));
        buttons.Reload();
        Player.Instance.DeleteSession(SessionKey.ProduceLesson);
        base.Show();
    }

    /// <summary>
    /// 各コンポーネントを初期化
    /// </summary>
    private void initializeComponents()
    {
        Menu.Initialize(this);
        status.Initialize(this);
        info.Initialize(this);
        buttons.Initialize(this);
        bossIcon.Initialize(true);
        pvpIcon.Initialize();
        perforMatchIcon.Initialize();
        layoutManager.InitLayout();
    }

    /// <summary>
    /// シーンを遷移するボタンのリスナー設定
    /// </summary>
    /// <param name="target">対象となるボタン</param>
    /// <param name="scene">遷移先</param>
    /// <param name="param">遷移先に渡すパラメータ</param>
    public void SetMoveScene(Button target, SubScene scene, ISceneLoadParameter param = null)
    {
        target.AddTapSE();
        target.onClick.AddListener(() => SceneManager.Instance.LoadSubScene(scene, param));
    }

    /// <summary>
    /// 各オブジェクトを非表示にする
    /// </summary>
    public override void Hide()
    {
        // The menu is snapped off-screen without its slide animation.
        Menu.HideImmediately();
        base.Hide();
    }
}
