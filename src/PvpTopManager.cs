/*
 * Runs the PvP event top sub-scene, which moves between three views: the top screen with its start
 * button, timer and character, the difficulty selection, and song selection. Start requests the
 * main data, and only then are the common widgets, the top and the level select set up, with
 * textures queued on initTask. The top is shown once that task finishes. Each transition blocks
 * input, fades out over HideDuration, then swaps views. Picking a difficulty checks the star
 * count, requests that chart unit, and hands the response to song selection.
 */
using Donuts;
using Donuts.Network;
using System.Linq;
using UIParts;
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;
public class PvpTopManager : SubSceneBase
{
    /// <summary>
    /// Fade times, in seconds, shared by all show and hide transitions.
    /// </summary>
    private const float ShowDuration = 0.5f;
    private const float HideDuration = 0.2f;
    private ResPvpLiveMain data;
    [SerializeField]
    Image heading;

    [SerializeField]
    PvpVoltagePanel voltagePanel;

    [SerializeField]
    EventSideMenu sideMenu;
    [SerializeField]
    PvpTopHololliumPanel hololliumPanel;
    [SerializeField]
    PvpTopReward pvpTopReward;

    #region トップ画面

    [SerializeField, Header("トップ画面")]
    GameObject topBase;
    [SerializeField]
    Button startButton;
    [SerializeField]
    EventDeadlineTimer pvpTopTimer;
    [SerializeField]
    RawImage eventChara;
    [SerializeField]
    RawImage closed;

    #endregion

    #region レベル選択画面

    [SerializeField, Space(15), Header("レベル選択画面")]
    GameObject levelSelectBase;
    [SerializeField]
    Button backTopButton;
    [SerializeField]
    Image[] levelSelectImages;
    [SerializeField]
    Button[] difficultyButtons;
    private ResPvpLiveChartUnit resChart;

    #endregion

    #region 曲選択画面

    private enum LevelSelectImages : int
    {
        BackTopButton,  // 「もどる」
        UnitAttention,  // 「特殊ユニット戦の場合に表示されるテキスト」
        Title,          // 「Easy、Hard、VeteranのImage」
    };

    [SerializeField, Space(15), Header("曲選択画面")]
    PvpTopSongSelectManager songSelectManager;

    #endregion
    protected override bool hasBackBtn => false;

    protected override bool hasTriangles => false;

    protected override string backgroundByFileName => data.pvpEventInfo.backGroundName;

    protected override BgmID bgm => BgmID.PvP;

    void Start ()
    {
        // data stays null until this response arrives, and backgroundByFileName dereferences it.
        var req = makeSceneRequest<ResPvpLiveMain>();
        req.OnSuccess += res =>
        {
            data = res;
            initialize();
        };
        StartCoroutine(req.Connect());
    }

    void initialize()
    {
        setupCommon();
        setupTop();
        setupLevelSelect();
        startTask(() =>
        {
            showTop();
            // When the event info carries an autoAdvInfo entry, its three scenario numbers are
            // checked after the top is shown.
            if (data.pvpEventInfo.autoAdvInfo != null)
            {
                var info = data.pvpEventInfo.autoAdvInfo;
                data.pvpEventInfo.autoAdvInfo.CheckScenarioType(info.scenarioFirstNum, info.scenarioSecondNum, info.scenarioThirdNum);
            }
        }
        );
    }

    void setupCommon()
    {
        // A duration of 0 hides the heading at once. It is faded back in only when song selection
        // opens.
        heading.CrossFadeAlpha(0, 0, false);
        var status = data.pvpEventInfo.userPvPEventStatus;
        voltagePanel.Initialize(status, false);
        sideMenu.Initialize(initTask, data.pvpEventInfo.rewardUrl, data.pvpEventInfo.rankingUrl, data.pvpEventInfo.numRule);
        hololliumPanel.Initialize(status, data.pvpEventInfo.eventStarRecoverySecond, -1);
        pvpTopReward.Initialize(initTask, status.nextRewardList, status.numEventPoint);
    }

    void setupTop()
    {
        initTask.EnqueueLoadTexture("pvp_live_1_chara_base.png", t => eventChara.texture = t);



        // For a closed event, the closed graphic is shown, the start button hidden and charging
        // disabled only once that texture loads. For an open event, start fades the top out and
        // then shows the level select.
        if (data.pvpEventInfo.isOpenEvent == false)
        {
            initTask.EnqueueLoadTexture("pvp_live_1_event_closed_circle.png", t =>
            {
                closed.texture = t;
                closed.gameObject.SetActive(true);
                startButton.gameObject.SetActive(false);
                hololliumPanel.DisableChargeButton();
            });
        }
        else
        {
            startButton.AddTapSE();
            startButton.onClick.AddListener(() => hideTop(showLevelSelect));
        }

        // 開催期間
        var deadline = data.pvpEventInfo.EndTime - Donuts.Common.Utility.GetUnixTime();
        // The deadline is the number of seconds until EndTime, and UpdateTimer feeds it to the
        // image timer.
        pvpTopTimer.Initialize(ImageString.Type.PvpTopTimer);
        StartCoroutine(GameUtility.UpdateTimer(deadline, pvpTopTimer.UpdateImageString));
    }

    void setupLevelSelect()
    {
        setupDifficultyButton();
        backTopButton.AddTapSE();
        backTopButton.onClick.AddListener(() => hideLevelSelect(showTop));
    }

    void setupDifficultyButton()
    {
        for (int i = 0; i < difficultyButtons.Length; i++)
        {
            // Buttons map to Difficulty by index plus one, so index 0 is value 1 and the array
            // order must follow the enum.
            var difficulty = (Difficulty)(i + 1);
            difficultyButtons[i].AddTapSE();
            difficultyButtons[i].onClick.AddListener(() =>
            {
                // The guest session is cleared on every press, before the star check.
                Player.Instance.DeleteSession(SessionKey.LiveStageGuest);

                // With zero stars, a warning popup appears and no request is sent.
                if(0 == hololliumPanel.UserStarCount)
                {
                    hololliumPanel.CreateWarningPopup("ホロリウム残量が不足しています。");
                    return;
                }

                pvpLiveChartConnection(difficulty, () =>
                {
                    // On response, the level select fades out and then song selection and the
                    // heading appear, while the reward box fades at the same time.
                    Returner.Instance.Deactivate();
                    hideLevelSelect(() =>
                    {
                        songSelectManager.Show();
                        heading.CrossFadeAlpha(1, 0, false);
                    });
                    pvpTopReward.FadeOut(HideDuration);
                });
            });
        }
    }

    void showTop()
    {
        topBase.SetActive(true);
        startButton.image.CrossFadeAlpha(1, ShowDuration, false);
        eventChara.CrossFadeAlpha(1, ShowDuration, false);
        pvpTopTimer.gameObject.SetActive(true);
    }

    void hideTop(System.Action callback)
    {
        // Input stays blocked for HideDuration so a second tap cannot start another transition
        // mid-fade. The callback runs before input is released.
        InputBlocker.Instance.Block();
        startButton.image.CrossFadeAlpha(0, HideDuration, false);
        eventChara.CrossFadeAlpha(0, HideDuration, false);
        pvpTopTimer.gameObject.SetActive(false);

        StartCoroutine(GameUtility.WaitSeconds(() =>
        {
            topBase.SetActive(false);
            callback();
            InputBlocker.Instance.Release();
        }, HideDuration));
    }

    void showLevelSelect()
    {
        InputBlocker.Instance.Block();

        // Select is lazy, so the tweens are looked up when ForEach enumerates it.
        var tweens = difficultyButtons.Select(b => b.GetComponent<FrameTween>());

        levelSelectBase.SetActive(true);
        levelSelectImages.ForEach(t =>
        {
            // Alpha is reset to 0 first so the fade always starts from transparent, even after an
            // earlier hide.
            t.canvasRenderer.SetAlpha(0f);
            t.CrossFadeAlpha(1f, ShowDuration, false);
        });
        heading.gameObject.SetActive(true);
        tweens.ForEach(t => t.ReplayTween());
        StartCoroutine(GameUtility.WaitSeconds(InputBlocker.Instance.Release, ShowDuration));
    }

    void hideLevelSelect(System.Action callback)
    {
        InputBlocker.Instance.Block();

        levelSelectImages.ForEach(t => t.CrossFadeAlpha(0, HideDuration, false));
        difficultyButtons.ForEach(t => t.image.CrossFadeAlpha(0, HideDuration, false));

        StartCoroutine(GameUtility.WaitSeconds(() =>
        {
            levelSelectBase.SetActive(false);
            InputBlocker.Instance.Release();
            // Here input is released before the callback, the reverse of hideTop.
            callback();
        }, HideDuration));
    }

    void pvpLiveChartConnection(Difficulty difficulty, System.Action callback)
    {
        // The chart request runs inside MemoryManager's check for the Pvp type, and callback is
        // passed on to song selection.
        MemoryManager.Instance.CheckSuicide(MemoryManager.Type.Pvp, () =>
        {
            var req = ApiClient.Instance.MakeRequest<ResPvpLiveChartUnit>(new[]
            {
                new StringParam<long>("difficulty", (long)difficulty)
            });
            req.OnSuccess += (res) =>
            {
                // On success, charging is disabled and the user event status is stored in the
                // session under PvpUserEventStatus.
                hololliumPanel.DisableChargeButton();
                songSelectManager.SetDatas(res, callback);
                Player.Instance.SetSession(SessionKey.PvpUserEventStatus, data.pvpEventInfo.userPvPEventStatus);
            };
            StartCoroutine(req.Connect());
        });
    }
}
