/*
 * Builds the raid top screen. Start decides the starting tab, may delete a session entry, and then
 * requests the raid top data. On success, the info panel, three button groups, three tabs and the
 * battle lists are set up on initTask before startTask is called. Tab, button group and list index
 * line up: 0 for event details, 1 for ongoing battles and 2 for finished ones. Queued steps pass
 * control on by calling initTask.Next, so tab selection waits until the list is built.
 */
using UnityEngine;
using System.Collections.Generic;
using Donuts;
using NetworkModel;

public class RaidManager : SubSceneBase
{
    [SerializeField]
    private ButtonGroupManager buttonGroupManager;
    [SerializeField]
    private TabManager tabManager;
    [SerializeField]
    private RaidBattleListManager listManager;
    [SerializeField]
    private RaidInfoPanel infoPanel;


    /// <summary>
    /// Holds one list per tab, in tab order. createList adds an empty list for the event details
    /// tab, then the ongoing battles, then the finished battles.
    /// </summary>
    private List<List<RaidBattleListData>> dataList = new List<List<RaidBattleListData>>();
    private TabLocation defaultLocation;

    protected override Title title
    {
        get
        {
            return Title.RaidTop;
        }
    }

    private void Start()
    {
        var param = SceneManager.Instance.LoadParameter as RaidLoadParameter;
        // Without a RaidLoadParameter, the start tab is default(TabLocation) and the session entry
        // is deleted, the same as with DeleteSession left at true.
        defaultLocation = param != null ? param.Location : default(TabLocation);
        if (param == null || param.DeleteSession)
        {
            Player.Instance.DeleteSession(SessionKey.ScoutCheckLastRaid);
        }

        startConnection();
    }

    private void startConnection()
    {
        var async = makeSceneRequest<ResRaidBattleTop>();
        async.OnSuccess += (res) =>
        {
            createPage(res);
        };
        StartCoroutine(async.Connect());
    }

    private void createPage(ResRaidBattleTop res)
    {
        infoPanel.Initialize(initTask, res.eventContents);

        createButton();
        createTab();
        createList(res);
    }

    private void createButton()
    {
        // イベント詳細のボタン
        buttonGroupManager.AddButtonGroup(initTask, new System.Action<CommandButton>[]
        {
            // イベント詳細
            (CommandButton button) =>
            {
                button.SetEventScout();
            },
            // ランキング
            (CommandButton button) =>
            {
                button.SetRanking();
            },
            // ガチャ
            (CommandButton button) =>
            {
                button.SetGacha();
            }
        });

        // 挑戦中のボタン
        buttonGroupManager.AddButtonGroup(initTask, new System.Action<CommandButton>[]
        {
            // ボス戦へ
            (CommandButton button) =>
            {
                // Starts disabled. On each pickup change it is re-enabled only while the list has
                // entries, so a DataCount of 0 keeps it off.
                button.Disable();
                button.ChangeType(Title.BattleStage, CommandButton.Type.Battle);
                listManager.OnPickupChange += () =>
                {
                    button.IsEnabled = (listManager.DataCount != 0);
                };
                // Tapping only plays the animation. The change to the pre-battle scene waits for
                // AfterAnimation and uses whichever battle is picked at that moment.
                button.ButtonTapped += button.PlayAnimation;
                button.AfterAnimation += () =>
                {
                    var data = listManager.PickupedData;
                    var param = new PreBossBattleLoadParameter();
                    param.SetRaidBossParam(data.RaidBattleId);
                    SceneManager.Instance.LoadSubScene(SubScene.PreBossBattle, param);
                };
            },
            // ランキング
            (CommandButton button) =>
            {
                button.SetRanking();
            },
        });
        // 終了したものだけ
        buttonGroupManager.AddButtonGroup(initTask, new System.Action<CommandButton>[]
        {
            // ランキング
            (CommandButton button) =>
            {
                button.SetRanking();
            },
        });
    }

    private void createTab()
    {
        tabManager.SetUp(initTask);

        initTask.EnqueueLoadSprite(SpriteID.TabLabelEventDetails, s =>
        {
            tabManager[TabLocation.First].SetLabel(s);
        });
        tabManager[TabLocation.First].AddDelegate(() =>
        {
            buttonGroupManager.SwitchGroup(0);
            infoPanel.gameObject.SetActive(true);
        });

        initTask.EnqueueLoadSprite(SpriteID.TabLabelBattle, s =>
        {
            tabManager[TabLocation.Second].SetLabel(s);
        });
        tabManager[TabLocation.Second].AddDelegate(() =>
        {
            buttonGroupManager.SwitchGroup(1);
            infoPanel.gameObject.SetActive(false);
        });

        initTask.EnqueueLoadSprite(SpriteID.TabLabelClose, s =>
        {
            tabManager[TabLocation.Third].SetLabel(s);
        });
        tabManager[TabLocation.Third].AddDelegate(() =>
        {
            buttonGroupManager.SwitchGroup(2);
            infoPanel.gameObject.SetActive(false);
        });
    }

    private void createList(ResRaidBattleTop res)
    {
        var battleList = new List<RaidBattleListData>();
        res.battleList.ForEach(battle =>
        {
            battleList.Add(new RaidBattleListData(battle));
        });
        var endList = new List<RaidBattleListData>();
        res.endList.ForEach(end =>
        {
            endList.Add(new RaidBattleListData(end));
        });

        dataList.Add(new List<RaidBattleListData>());
        dataList.Add(battleList);
        dataList.Add(endList);

        listManager.SetUp(initTask, dataList);
        // MakeList receives initTask.Next as its completion callback, so the next step runs once
        // the list for (int)defaultLocation is built.
        initTask.Enqueue(() =>
        {
            listManager.MakeList(initTask.Next, (int)defaultLocation);
        });
        initTask.Enqueue(() =>
        {
            // Runs only after the list exists, and calls Next itself so the queue continues.
            tabManager[defaultLocation].Select();
            listManager.LinkToTab(tabManager);
            initTask.Next();
        });

        // Called last in createPage's chain, after every setup step has been queued.
        startTask();
    }
}
