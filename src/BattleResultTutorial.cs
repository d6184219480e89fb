using UnityEngine;
using System;

/// <summary>
/// バトル終了後のリザルト画面で行われるチュートリアルのクラス
/// </summary>
public class BattleResultTutorial : TutorialActionBase<BattleResultTutorial>
{
	/// <summary>
	/// シナリオの識別番号
	/// </summary>
	private const int ScenarioId = 2;

	/// <summary>
	/// Next ボタン
	/// </summary>
	public GameObject NextButton;

	/// <summary>
	/// 次へ のボタンを押した際のイベント
	/// </summary>
	public Action NextButtonClicked = () => { };

	/// <summary>
	/// ポインタを表示させて、シナリオを再生し終わった後にポインタを非表示にする
	/// </summary>
	protected override void SetAction()
	{
		// The pointer is shown only after the scenario ends, so the player cannot move on
		// mid-story.
		SceneLoaded = () =>
		{
			manager.PlayADV(ScenarioId, () =>
			{
				pointer.ShowForClickButton(NextButton);
			});
		};

		NextButtonClicked = () =>
		{
			pointer.Hide();
			// The pointer is hidden before the song select scene loads.
			SceneManager.Instance.LoadSubScene(SubScene.SongSelect);
		};
	}
}
