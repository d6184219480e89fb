/*
 * Builds the scenario recollection screen. Start requests the player's scenario memory and, on
 * success, reads the load parameter, builds five category lists and a row of five category
 * buttons, then calls startTask. Category Type, button position and list index all line up, so
 * defaultIndex picks both the starting list and the disabled button. Picking an entry opens a
 * second layer in episodeListManager, and backFromSecondLayer returns to the first layer.
 * saveState records the category and position as a back parameter of the same type that createList
 * restores from.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using NetworkModel;

public class ScenarioManager : SubSceneBase
{
    /// <summary>
    /// Order matters: a Type cast to int indexes listData and the button group, from Normal at 0
    /// through Mail at 4.
    /// </summary>
    public enum Type
    {
        Normal,
        Legend,
        Memory,
        Intimate,
        Mail,
    }

    [SerializeField]
    private ButtonGroupManager buttonGroupManager;
    [SerializeField]
    private ScenarioListManager listManager;
    [SerializeField]
    private EpisodeListManager episodeListManager;


    private ResScenarioMemory res;
    private ScenarioRecollectionLoadParameter param;

    private List<ScoutScenarioMaster> episodeMasterList;
    private List<List<ScenarioListData>> listData;
    private List<CommandButton> buttonList = new List<CommandButton>();

    protected override Title title
    {
        get
        {
            return Title.ScenarioTop;
        }
    }
    protected override bool hasMyPageBtn
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Falls back to 0, the Normal list, when the screen was opened without a
    /// ScenarioRecollectionLoadParameter.
    /// </summary>
    private int defaultIndex
    {
        get
        {
            return param != null ? (int)param.Type : 0;
        }
    }

    private void Start()
    {
        // 思い出取得
        var async = makeSceneRequest<ResScenarioMemory>();
        async.OnSuccess += (res) =>
        {
            this.res = res;
            param = SceneManager.Instance.LoadParameter as ScenarioRecollectionLoadParameter;

            createList();
            createButton();

            startTask();
        };

        StartCoroutine(async.Connect());
    }

    private void createButton()
    {
        buttonGroupManager.AddButtonGroup(initTask, new System.Action<CommandButton>[]
        {
            (CommandButton button) =>
            {
                setScenarioButton(button, CommandButton.Type.NormalScenario);
            },
            (CommandButton button) =>
            {
                setScenarioButton(button, CommandButton.Type.LegendScenario);
            },
            (CommandButton button) =>
            {
                setScenarioButton(button, CommandButton.Type.MemoryScenario);
            },
            (CommandButton button) =>
            {
                setScenarioButton(button, CommandButton.Type.Familiarity);
            },
            (CommandButton button) =>
            {
                setScenarioButton(button, CommandButton.Type.Mail);
            },
        });

        // Runs after the button group exists. It disables the starting category's button, matching
        // what each tap does to the tapped button, then links the list manager to the group.
        initTask.Enqueue(() =>
        {
            var group = buttonGroupManager.Group[0];
            group[defaultIndex].Disable();
            listManager.LinkToButtonGroup(group);
            initTask.Next();
        });
    }

    /// <summary>
    /// Each tap shows the first-layer list, hides and clears the episode list, and resets the back
    /// action. It also re-enables every button and then disables the tapped one, so only the
    /// current category's button is off.
    /// </summary>
    private void setScenarioButton(CommandButton button, CommandButton.Type type)
    {
        button.ChangeType(Title.ScenarioTop, type);
        button.ButtonTapped += () =>
        {
            listManager.gameObject.SetActive(true);
            episodeListManager.gameObject.SetActive(false);
            episodeListManager.ClearCache();
            buttonGroupManager.EnableAll();
            button.IsEnabled = false;
            Returner.Instance.ResetBackAction();
        };
        buttonList.Add(button);
    }

    private void createList()
    {
        listData = new List<List<ScenarioListData>>();
        // Every master with EpisodeId 1 is listed, plus one master per id the response returns.
        episodeMasterList = MasterBase<ScoutScenarioMaster>.FindAll(m => m.EpisodeId == 1);
        episodeMasterList.AddRange(res.scoutScenarioId.Select(id => ScoutScenarioMaster.GetByPK(id)));
        // Distinct keeps first-seen order, e.g. masters for episodes 1, 1, 3, 2, 3 give rows for
        // episodes 1, 3 and 2, with indexers 0, 1 and 2.
        var episodeIdList = episodeMasterList.Select(m => m.EpisodeId).Distinct();
        // 1 : 本編シナリオ
        listData.Add(episodeIdList.Select((id, indexer) =>
        {
            var masterlist = episodeMasterList.Where(m => m.EpisodeId == id).ToList();
            ScenarioListData data = new ScenarioNormalListData(id, masterlist, episodeListManager);
            data.BackAction += () =>
            {
                backFromSecondLayer(pickupId: indexer);
            };
            data.VoiceCallBack += () =>
            {
                saveState(Type.Normal, indexer);
                return;
            };
            return data;
        }).ToList());
        
        // 2 : レジェンドシナリオ
        listData.Add(res.legendScenario.Where(l => l.legendScenarioId.Any())
            .Select((scenario, indexer) =>
            {
                // Legends without any scenario id are filtered out before Select numbers them, so
                // indexer is the row's position in the shown list.
                ScenarioListData data = new ScenarioLegendListData(scenario.legendId, scenario.legendScenarioId.ToList(), episodeListManager);
                data.BackAction += () =>
                {
                    backFromSecondLayer(pickupId: indexer);
                };
                data.VoiceCallBack += () =>
                {
                    saveState(Type.Legend, indexer);
                    return;
                };
                return data;
            }).ToList());
        
        // 3 : 思い出のシナリオ
        var memoryListData = new List<ScenarioListData>();
        foreach (var legend in res.legendScenario)
        {
            var memoryIds = legend.memoryScenarioId;
            // Legends with a null memory list add nothing; memory entries get no back action.
            if (memoryIds == null)
            {
                continue;
            }
            memoryListData.AddRange(memoryIds.Select((id, indexer) =>
            {
                ScenarioListData data = new ScenarioMemoryListData(id);

                data.VoiceCallBack += () =>
                {
                    saveState(Type.Memory, indexer);
                    return;
                };
                return data;
            }));
        }
        listData.Add(memoryListData);

        // 4 : 親密イベント
        var intimateListData = new List<ScenarioListData>();
        // intimateListData is reassigned to the built list before any back action can fire, so the
        // closure below passes the finished list, not the empty one created above.
        intimateListData = res.characterScenario.Where(l => l.intimateEventId.Any())
            .Select((scenario, indexer) =>
            {
                ScenarioListData data = new ScenarioIntimateListData(
                    scenario.characterId, scenario.intimateEventId, listManager, indexer);
                data.BackAction += () =>
                {
                    backFromSecondLayer(intimateListData, indexer);
                };
                // Assigning null clears any voice callback, so intimate and mail entries save no
                // state.
                data.VoiceCallBack = null;
                return data;
            }).ToList();

        // 5 : 通信文
        var mailListData = new List<ScenarioListData>();
        mailListData = res.characterScenario.Where(l => l.characterMailId.Any())
            .Select((scenario, indexer) =>
            {
                ScenarioListData data = new ScenarioMailListData(scenario.characterId, scenario.characterMailId, listManager);
                data.BackAction += () =>
                {
                    backFromSecondLayer(mailListData, indexer);
                };
                data.VoiceCallBack = null;
                return data;
            }).ToList();
        listData.Add(intimateListData);
        listData.Add(mailListData);

        listData.Add(new List<ScenarioListData>());

        // 初期化クエリ
        initTask.Enqueue(() =>
        {
            // The episode list is built and hidden first; its completion callback advances the
            // queue.
            episodeListManager.MakeList(() =>
            {
                episodeListManager.gameObject.SetActive(false);
                initTask.Next();
            });
        });

        listManager.SetUp(initTask, listData);
        initTask.Enqueue(() =>
        {
            listManager.MakeList(initTask.Next, defaultIndex, param == null ? 0 : param.firstListIndex); 
        });
        // A saved secondListIndex of 0 or more reopens that second-layer entry after the list is
        // built; saveState's default of -1 skips this.
        if (param != null && param.secondListIndex >= 0)
        {
            initTask.Enqueue(() =>
            {
                listManager.PickupedData.secondPickUpId = param == null ? 0 : param.secondListIndex;
                listManager.PickupedData.OnDecide();
                initTask.Next();
            });
        }
    }

    /// <summary>
    /// Leaves the second layer: hides and clears the episode list, shows the first layer, and
    /// reloads it at pickupId with the given list, which is null from normal and legend rows.
    /// </summary>
    private void backFromSecondLayer(List<ScenarioListData> listData = null, int pickupId = 0)
    {
        episodeListManager.gameObject.SetActive(false);
        episodeListManager.ClearCache();
        listManager.gameObject.SetActive(true);
        listManager.Reload(listData, null, true, pickupId);
        Returner.Instance.ResetBackAction();
    }

    /// <summary>
    /// The defaults of 0 and -1 mean the first row and no second-layer entry to reopen.
    /// </summary>
    private void saveState(Type type, int firstindex = 0, int secondindex = -1)
    {
        var param = new ScenarioRecollectionLoadParameter(type, firstindex, secondindex);
        SceneManager.Instance.ChangeBackParameter(param);
    }
}
