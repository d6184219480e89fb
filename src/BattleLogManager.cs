/*
 * Fetches the user's battle history and, once it arrives, builds the history list and two command
 * buttons through the scene's init task queue. The battle button starts enabled only when the list
 * holds at least one entry.
 */
using UnityEngine;
using Donuts;
using Donuts.Network;
using NetworkModel;
using System.Linq;
using Donuts.Common;

public class BattleLogManager : SubSceneBase
{
	[SerializeField]
	UnitChangeFrame		unitChangeFrame;

	[SerializeField]
	ButtonGroupManager buttonGroupManager;

	[SerializeField]
	StatusGauges statusGauges;

	[SerializeField]
	BattleLogListManager listManager;

	CommandButton battle;

	protected override Title title { get { return Title.UserBattleLog; } }

	void Start()
	{
		startConnection();
	}

	void startConnection()
	{
		Request<ResBattleHistory> req = makeSceneRequest<ResBattleHistory>();
		// Everything inside runs only on a successful response, so nothing is queued or started
		// before the history arrives.
		req.OnSuccess += res =>
		{
			unitChangeFrame.Initialize(initTask);

			// ボタンを一つだけ用意する
			createButton();

			// 戦歴データ生成
			var dataList = res.historyList.Select(h => new BattleLogListData(h)).ToList();

			// リスト作成
			initTask.Enqueue(() =>
			{
                listManager.MakeList(dataList, () => 
					{
                        // An empty history leaves the battle button disabled, because there is no
                        // picked entry for it to target. Next is called only after MakeList
                        // reports completion.
                        battle.IsEnabled = listManager.DataCount != 0;
						initTask.Next();
					});
			});

			startTask();
		};

		StartCoroutine(req.Connect());
	}

    void createButton()
    {
        buttonGroupManager.AddButtonGroup(initTask,
            // バトル
            button =>
            {
                battle = button;
                // The lambda reads the picked-up entry when it is called, not here, so the target
                // follows whichever row is selected at that time.
                battle.SetUserBattle(() => listManager.PickupedData.History.userId);
            },

            // UNIT編成
            button =>
            {
                button.SetUnitEdit();
            });
    }
}
