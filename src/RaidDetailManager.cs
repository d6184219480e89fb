/*
 * Shows one raid battle. Start requests its details using the id from the load parameter, and on
 * success fills the boss info panel, the member list and the button group before calling
 * startTask. Sprites and textures are enqueued on initTask, while texts are set at once. List rows
 * only slide into view after listTween reports OnFinish, each with a staggered delay. The battle's
 * status picks the win or lose seal and decides whether the battle button works.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using NetworkModel;

public class RaidDetailManager : SubSceneBase
{
    /// <summary>
    /// Compared with the response's resultStatus after a cast, so Battle is 1, Win 2 and Lose 3.
    /// Any other value counts as not in battle and, not being Win, shows the lose seal.
    /// </summary>
    enum Status
    {
        Battle = 1,
        Win,
        Lose,
    }

    [SerializeField]
    private CharacterImage chara;
    [SerializeField]
    private ButtonGroupManager buttonGroupManager;

    // InfoPanel
    [SerializeField]
    private Image infoFrame;
    [SerializeField]
    private Image result;
    [SerializeField]
    private Text bossName;
    [SerializeField]
    private Text level;
    [SerializeField]
    private Text hp;
    [SerializeField]
    private Image hpGauge;
    [SerializeField]
    private Text time;

    // List
    [SerializeField]
    private Image listFrame;
    [SerializeField]
    private RectTransform view;
    [SerializeField]
    private Image discovererLabel;
    [SerializeField]
    private Image memberLabel;
    [SerializeField]
    private RaidDetailNode discovererNode;
    [SerializeField]
    private Tween listTween;
    [SerializeField]
    private Image scrollBar;

    private long raidBattleId;
    private Status status;
    private ResRaidBattleDetail detail;

    // アニメーションの遅延
    private const float AnimationDelay = 0.2f;
    // アニメーションの時間
    private const float AnimationTime = 0.4f;


    protected override Title title
    {
        get
        {
            return Title.RaidDetail;
        }
    }
    

    private void Start()
    {
        // Requires the scene to have been loaded with a RaidDetailLoadParameter; with any other
        // parameter the as-cast yields null and reading RaidBattleId throws.
        raidBattleId = (SceneManager.Instance.LoadParameter as RaidDetailLoadParameter).RaidBattleId;

        // データ取得
        var async = makeSceneRequest<ResRaidBattleDetail>(new Donuts.Network.StringParam<long>("raidBattleId", raidBattleId));
        async.OnSuccess += (res) =>
        {
            detail = res;
            status = (Status)res.resultStatus;

            createInfoPanel();
            createList();
            createButtons();

            // Called only after all three builders have queued their loads on initTask.
            startTask();
        };

        StartCoroutine(async.Connect());
    }

    private void createInfoPanel()
    {
        // 左側
        chara.Initialize(initTask, detail.bossMemberId1);



        initTask.EnqueueLoadSprite(SpriteID.RaidDetailInfoFrame, s => infoFrame.sprite = s);
        initTask.EnqueueLoadSprite(SpriteID.RaidDetailGauge, s => hpGauge.sprite = s);

        bossName.text = detail.bossName;
        level.text = detail.level.ToString();
        hp.text = string.Format("{0}/{1}", detail.hp, detail.maxHp);
        // The gauge's X scale is the remaining HP ratio, e.g. 300 of 1200 HP gives 0.25.
        hpGauge.transform.SetLocalScaleX((float)detail.hp / detail.maxHp);

        time.text = detail.limitTime;


        // 戦闘中じゃなかったら勝敗シール表示
        if (status != Status.Battle)
        {
            result.gameObject.SetActive(true);
            var id = status == Status.Win ? SpriteID.SealWin : SpriteID.SealLose;
            initTask.EnqueueLoadSprite(id, s => result.sprite = s);
        }
    }

    private void createList()
    {
        // Animation slot counter. The discoverer label and node both take slot 0, the member label
        // shares slot 1 with the first member, and each later member takes the next slot. For
        // example, two members give delays of 0, 0, 0.2, 0.2 and 0.4 seconds.
        int count = 0;
        initTask.EnqueueLoadSprite(SpriteID.RaidDetailListFrame, s => listFrame.sprite = s);
        initTask.EnqueueLoadSprite(SpriteID.RaidDetailListTitleDiscoverer, s => discovererLabel.sprite = s);
        setListTween(discovererLabel, count);

        setListTween(discovererNode, count++);

        // メンバーがいたら
        if (detail.memberList != null)
        {
            memberLabel.gameObject.SetActive(true);
            initTask.EnqueueLoadSprite(SpriteID.RaidDetailListTitleMember, s => memberLabel.sprite = s);
            setListTween(memberLabel, count);

            foreach (var member in detail.memberList)
            {
                // Rows are cloned before the discoverer row is filled below, so clones start from
                // the unfilled template instead of copying its texts and an activated friend mark.
                var node = Instantiate(discovererNode);
                node.transform.SetParent(discovererNode.transform.parent);
                node.SetData(initTask, member);
                setListTween(node, count++);
            }
        }

        // 発見者をセット
        discovererNode.SetData(initTask, detail.discoverer);

        initTask.EnqueueLoadSprite(SpriteID.ScrollbarCursor, s => scrollBar.sprite = s);
    }

    /// <summary>
    /// Subscribes a slide for obj to listTween.OnFinish instead of starting it, and each call adds
    /// one more handler. The move is relative: x shifts by minus the view's width over 0.4 seconds,
    /// after id times 0.2 seconds.
    /// </summary>
    private void setListTween(MonoBehaviour obj, int id)
    {
        // リストアニメーションセット
        listTween.OnFinish += () =>
        {
            iTween.MoveAdd(obj.gameObject, iTween.Hash(
                "x", -view.sizeDelta.x,
                "delay", id * AnimationDelay,
                "time", AnimationTime,
                "easeType", iTween.EaseType.easeOutQuad));
        };
    }


    private void createButtons()
    {
        buttonGroupManager.AddButtonGroup(initTask, new System.Action<CommandButton>[]
        {
            // ボス戦
            (CommandButton button) =>
            {
                button.ChangeType(Title.RaidDetail, CommandButton.Type.Battle);
                var param = new PreBossBattleLoadParameter();
                param.SetRaidBossParam(raidBattleId);
                button.LoadOnTap(SubScene.PreBossBattle, param);

                // The button is still wired to open the pre-battle scene but is disabled once the
                // raid is won or lost.
                if (status != Status.Battle)
                {
                    button.Disable();
                }
            },
            // ランキング
            (CommandButton button) =>
            {
                button.SetRanking();
            },
        });
    }
}
