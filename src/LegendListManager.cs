/*
 * Builds the legend list only after the voice-mark texture has loaded, because nodes read that
 * texture through VoiceTexture. Picking a node changes the area background to the boss party's
 * image and passes the data to the parent popup's voice handling. Deciding on a node either plays
 * a pre-battle scenario and then loads the boss battle, or loads the battle directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;

/// <summary>
/// レジェンドリストマネージャ
/// </summary>
public class LegendListManager : ListManagerBase<LegendListData, LegendScrollList>
{
	#region public members

	public Texture2D VoiceTexture { get; private set; }

	#endregion

	#region private members

	/// <summary>
	/// Found with FindObjectOfType on the first pickup and reused after that.
	/// </summary>
	private AreaBGAnimation backAnimation;

	/// <summary>
	/// Found in the parents on the first pickup and reused after that.
	/// </summary>
	private AreaListPopup popup;

	#endregion

	#region public method

	/// <summary>
	/// レジェンド配信リストを初期化表示する
	/// </summary>
	/// <param name="data">レジェンド配信リストの情報</param>
	public void MakeList(List<LegendListData> data)
	{
		// The list is built inside the callback, so VoiceTexture is set before any node's
		// ChangeData reads it.
		SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(
			"voice_mark.png",
			tex =>
			{
				this.VoiceTexture = tex;
				this.MakeList(data, null);
			});
	}

	/// <summary>
	/// ノードが選択されたときに呼び出される
	/// レジェンド実行へ
	/// </summary>
	/// <param name="nodeData">選択されたノードの情報</param>
	public override void OnDecide(LegendListData nodeData)
    {
		// Shared end step: runs right away when there is no scenario, or after the scenario player
		// finishes.
		System.Action onFinish = () =>
		{
	        var param = new PreBossBattleLoadParameter();
	        param.SetLegendBossParam(nodeData.Data.legendId);
	        SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.PreBossBattle, param);
		};

		if (nodeData.Data.scenarioFlg)
		{
			var legendScenarioMaster = LegendScenarioMaster.GetByLegendId(nodeData.Data.legendId, ScoutScenarioType.PreBattle);
			AdvPlayer.CreateInstance(
				legendScenarioMaster.GetFileName(),
				player =>
				{
					// The popup is hidden as soon as the player is created, before playback
					// starts.
					this.GetComponentInParent<AreaListPopup>().HideImmediately();

					// The player is kept after playback, and its Finish event loads the battle.
					player.AutoDestroy = false;
					player.Finish += onFinish;
					player.Play(true, false, AdvPlayer.SkipType.HasRecollection);
				});
		}
		else
		{
			onFinish();
		}
	}

	public override void OnPickup(LegendListData nodeData)
	{
		if (this.backAnimation == null)
		{
			this.backAnimation = FindObjectOfType<AreaBGAnimation>();
		}

		this.backAnimation.ChangeBackground(nodeData.Data.BossPartyMaster.BgImageName);

		if (this.popup == null)
		{
			this.popup = GetComponentInParent<AreaListPopup>();
		}

		this.popup.SetVoiceMaster(nodeData);
	}

	#endregion
}
