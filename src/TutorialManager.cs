/*
 * Tracks tutorial progress from server state and drives it. UpdateState stores the flag and step
 * id, and kind exposes that id as TutorialKind. StartTutorial opens the scene for the current
 * step. The PlayADV overloads choose and play the story file for a step. EndTutorial plays the
 * closing story, reports completion, then logs in again and returns to MyPage.
 */
using System;
using UnityEngine;
using Donuts.Network;

public class TutorialManager : Donuts.Common.SingletonBase<TutorialManager>
{
	readonly ScoutLoadParameter FirstTutorialSpotParam = new ScoutLoadParameter(1000, 1);
	readonly ScoutLoadParameter SecondTutorialSpotParam = new ScoutLoadParameter(10001, 1);

	private bool justFinished = false;

	public bool InTutorial { get; private set; }

	public long TutorialId { get; private set; }

	/// <summary>
	/// A plain cast of the server id, so the enum values must match the server's step ids.
	/// </summary>
	public TutorialKind kind { get { return (TutorialKind)TutorialId; } }

	/// <summary>
	/// Read-once flag: the first read after the tutorial ends returns true and resets it, and every
	/// later read returns false.
	/// </summary>
	public bool JustFinished
	{
		get {
			if (justFinished) {
				justFinished = false;
				return true;
			}
			return false;
		}
	}

	public void StartTutorial()
	{
		// Kinds not listed here open no scene.
		switch (kind) {
		case TutorialKind.PrologueADV: case TutorialKind.SelectTypeADV:
		case TutorialKind.SelectType: case TutorialKind.SelectMap:
		case TutorialKind.BattlePre: case TutorialKind.BattlePre2:
			SceneManager.Instance.LoadScene(Scene.Tutorial, null);
			break;
		// These early scout steps share the first tutorial spot, and the later ones below share
		// the second.
		case TutorialKind.ScoutStart: case TutorialKind.ScoutCardDrop1: case TutorialKind.ScoutCorrectItem:
		case TutorialKind.ScoutSpotClear1: case TutorialKind.ScoutCheckFirst:
			SceneManager.Instance.LoadScene(Scene.Scout, FirstTutorialSpotParam);
			break;
		case TutorialKind.ScoutActionIcon: case TutorialKind.ScoutLevelUp:
		case TutorialKind.StatusAllocationPre: case TutorialKind.StatusAllocation:
		case TutorialKind.ScoutFinishStatusAllocation: case TutorialKind.ScoutCardDrop2:
		case TutorialKind.ScoutSpotClear2:
			SceneManager.Instance.LoadScene(Scene.Scout, SecondTutorialSpotParam);
			break;
		case TutorialKind.LiveSongSelect: case TutorialKind.LiveGuestSelect:
		case TutorialKind.LiveUnitSelect: case TutorialKind.LivePlay:
			SceneManager.Instance.LoadSubScene(SubScene.SongSelect, null);
			break;
		case TutorialKind.Gacha: case TutorialKind.GachaResult: case TutorialKind.LiveResult:
			SceneManager.Instance.LoadSubScene(SubScene.Gacha, null);
			break;
		}
	}

	public void PlayADV(TutorialKind kind, int scenarioId, Action endAction = null, bool enableAfterBGM = true)
	{
		// Defaults apply to every generated file name. Only the three named kinds override them.
		Boolean autoDestroyPlayer = true;
		TutorialPointerManager.Instance.Hide();
		string name = string.Empty;
		bool useBackground = true;
		AdvPlayer.SkipType skipType = AdvPlayer.SkipType.HasRecollection;
		switch (kind) {
		case TutorialKind.PrologueADV:
			name = "scout_000_00_01.txt";
			break;
		case TutorialKind.SelectTypeADV:
			name = "tutorial_002_01.txt";
			skipType = AdvPlayer.SkipType.Normal;
			break;
		case TutorialKind.SelectType:
			name = "scout_000_00_02.txt";
			autoDestroyPlayer = false;
			break;
		default:
			// Builds the name from the kind's integer value and the scenario number. For example,
			// kind 12 with scenario 1 gives "tutorial_012_01.txt".
			name = string.Format("tutorial_{0:000}_{1:00}.txt", (int)kind, scenarioId);
			skipType = AdvPlayer.SkipType.Normal;
			useBackground = false;
			break;
		}
		if (string.IsNullOrEmpty(name)) {
			return;
		}
		AdvPlayer.CreateInstance(name, player => {
			player.AutoDestroy = autoDestroyPlayer;
			player.Finish += endAction;
			player.Play(useBackground, enableAfterBGM, skipType);
		});
	}

	public void PlayADV(TutorialKind kind, Action endAction = null)
	{
		PlayADV(kind, 1, endAction);
	}

	public void PlayADV(int scenarioId, Action endAction = null)
	{
		PlayADV(kind, scenarioId, endAction);
	}

	/// <summary>
	/// Plays scenario 1 of the current step, the form most callers use.
	/// </summary>
	public void PlayADV(Action endAction = null, bool enableAfterBGM = true)
	{
		PlayADV(kind, 1, endAction, enableAfterBGM);
	}

	public void UpdateState(NetworkModel.Tutorial tutorial)
	{
		// Marks justFinished only on the change from in tutorial to finished, not when the flag
		// was already false.
		if (InTutorial && !tutorial.tutorialFlg) {
			justFinished = true;
		}
		InTutorial = tutorial.tutorialFlg;
		TutorialId = tutorial.tutorialId;
	}

	public void EndTutorial()
	{
		AdvPlayer.CreateInstance("scout_000_00_03.txt", player => {
			player.AutoDestroy = false;
			player.Finish += () => {
				var req = ApiClient.Instance.MakeRequest<NetworkModel.ResTutorialEnd>();
				req.OnSuccess += (res) => {
					OnEndTutorial();
				};
				ResourceManager.Instance.StartCoroutine(req.Connect());
			};
			player.Play(true, true, AdvPlayer.SkipType.Normal);
		});
	}

	/// <summary>
	/// Reloads the player through a fresh login request so post-tutorial state replaces tutorial
	/// data before MyPage loads.
	/// </summary>
	public void OnEndTutorial()
	{
		var req = ApiClient.Instance.MakeRequest<NetworkModel.ResLogin>();
		req.OnSuccess += (res) => {
			Player.Instance.Create(res);
			TutorialPointerManager.Instance.Hide();
			SceneManager.Instance.LoadScene(Scene.MyPage, null);
			PartyTrackEventSender.SendEvent(PartyTrackEventSender.TrackingEvent.TutorialClear);
		};
		ResourceManager.Instance.StartCoroutine(req.Connect());
	}
}
