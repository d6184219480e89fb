/*
 * Entry point of the tutorial scene. Start queues the type sprite loads and the recommended-type
 * request. A final step then branches on the current TutorialKind to the name input, type
 * selection, map or pre-boss sub-scene. Each later step chains into the next through story end
 * callbacks and manager callbacks.
 */
using UnityEngine;
using Donuts.Network;

public class TutorialSceneManager : MainSceneBase
{
	private const int BossBattleScoutId = 10001;
	private const int BossBattleScoutKind = 1;

	[SerializeField]
	private InputNameManager inputNameManager;
	[SerializeField]
	private SelectTypeManager selectTypeManager;

	private void Start()
	{
		selectTypeManager.Initialize(initTask);
		// This step holds the queue until the recommendation request succeeds. If the request
		// fails, task.Next is never called and the queue stops here.
		getReccomendTypeId(initTask);
		initTask.Enqueue(() => {
			InputBlocker.Instance.Release();
			switch (TutorialManager.Instance.kind) {
			case TutorialKind.PrologueADV:
				// A fresh player goes name, then type, then the story that follows them, each
				// started by the previous step's callback.
				resisterName();
				break;
			case TutorialKind.SelectTypeADV:
				resisterType();
				break;
			case TutorialKind.SelectType:
				completeResisterType();
				break;
			case TutorialKind.SelectMap:
				selectMap();
				break;
			case TutorialKind.BattlePre: case TutorialKind.BattlePre2:
				battlePre();
				break;
			}
			initTask.Next();
		});
		Show();
	}

	private void resisterName()
	{
		// Passes false for enableAfterBGM here.
		TutorialManager.Instance.PlayADV(() => {
			inputNameManager.OnCompleteResisterName = completeResisterName;
			inputNameManager.Show();
		}, false);
	}

	private void completeResisterName()
	{
		inputNameManager.Hide();
		resisterType();
	}

	private void resisterType()
	{
		TutorialManager.Instance.PlayADV(() => {
			selectTypeManager.Show();
		});
	}

	private void completeResisterType()
	{
		TutorialManager.Instance.PlayADV(selectMap);
	}

	private void selectMap()
	{
		SceneManager.Instance.LoadSubScene(SubScene.Map, new MapLoadParameter(ScoutKind.Normal, -1), false, false);
	}

	private void statusAllocation()
	{
		SceneManager.Instance.LoadSubScene(SubScene.StatusAllocation, null, false, false);
	}

	private void battlePre()
	{
		var parameter = new PreBossBattleLoadParameter();
		// Uses the same spot values as the second tutorial scout spot.
		parameter.SetScoutBossParam(BossBattleScoutId, BossBattleScoutKind);
		SceneManager.Instance.LoadSubScene(SubScene.PreBossBattle, parameter, false, false);
	}

	private void getReccomendTypeId(TaskQueue task)
	{
		task.Enqueue(() => {
			var req = ApiClient.Instance.MakeRequest<NetworkModel.ResTutorialRecommendType>();
			req.OnSuccess += (res) => {
				selectTypeManager.SetReccomendUserTypeId(res.userTypeId);
				task.Next();
			};
			StartCoroutine(req.Connect());
		});
	}
}
