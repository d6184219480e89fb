/*
 * Plays the versus animation. Initialize queues loading of both units' type icons, and Awake puts
 * each side's team characters onto its battler. Play assigns the icons, fills in the player's and
 * enemy's names and shows type bonuses. It also registers frame events for the names, the comment
 * character and the character pause, then plays the animation. The phase ends when the versus
 * animation finishes.
 */
using System.Collections.Generic;
using System.Linq;
using Donuts;
using Donuts.Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Vs演出を見せるフェイズ。</summary>
public class BattleVsPhase : BattlePhase
{
	/// <summary>
	/// Frames of the versus animation: names are visible from 90 to 169, the characters pause at
	/// 101 and the comment appears at 107.
	/// </summary>
	private enum EventFrame
	{
		ShowName = 90,
		HideName = 169,
		ConeyAppear = 107,
		CharaStay = 101,
	}

	private enum SsSpriteIndex
	{
		PlayerName = 6,
		EnemyName = 9,
	}

	private readonly SsIndices PlayerTypeIconIndex = new SsIndices(6, 5);
	private readonly SsIndices EnemyTypeIconIndex = new SsIndices(7, 5);

	#region Member Variables

	[SerializeField]
	private SsSprite ssVs = null;
	[SerializeField]
	private List<SsSprite> ssCharaList = null;
	[SerializeField]
	private SsSprite ssMatchType = null;
	[SerializeField]
	private SsSprite ssAdvantageType = null;
	[SerializeField]
	private Text playerName = null;
	[SerializeField]
	private Text enemyName = null;

	private Texture2D playerTypeIcon;
	private Texture2D enemyTypeIcon;

	#endregion

	#region Unity Member Methods

	private void Awake()
	{
		base.Awake();

		// 初期化時にテクスチャを設定する
		battlePlayer.SetVsCharaTexture(manager.Battle.playerUnit.teamList);
		battleEnemy.SetVsCharaTexture(manager.Battle.enemyUnit.teamList);
	}

	#endregion

	#region BattleBasePhase Member Methods

	public override void Initialize(TaskQueue queue)
	{
		queue.EnqueueLoadTexture(manager.Battle.playerUnit.GetTypeImageFileName(), t => playerTypeIcon = t);
		queue.EnqueueLoadTexture(manager.Battle.enemyUnit.GetTypeImageFileName(), t => enemyTypeIcon = t);
	}

	public override void Play()
	{
		ssVs.gameObject.SetActive(true);
		ssVs.SetTextureOfImage(PlayerTypeIconIndex, playerTypeIcon);
		ssVs.SetTextureOfImage(EnemyTypeIconIndex, enemyTypeIcon);

		// The name slots in the sprite are cleared because the names are drawn by the two Text
		// objects.
		ssVs.SetTextureAtIndex((int)SsSpriteIndex.PlayerName, null);
		ssVs.SetTextureAtIndex((int)SsSpriteIndex.EnemyName, null);
		// The player's name comes from the local user status, and the enemy's from the battle
		// response.
		playerName.text = SingletonBase<Player>.Instance.UserStatus.userName;
		enemyName.text = manager.Param.response.EnemyName();

		// 属性 coney
		if (manager.Battle.cardTypeEffect.Any())
		{
			string text = MessageManager.GetMessage(MessageID.BattleConeyBonus);
			ssVs.AddFrameEvent((int)EventFrame.ConeyAppear, () => showConey(text));
		}
		battlePlayer.ShowBonus(manager.Battle.cardTypeEffect.playerTypeEffectList);
		battleEnemy.ShowBonus(manager.Battle.cardTypeEffect.enemyTypeEffectList);

        // 名前表示
        ssVs.AddFrameEvent((int)EventFrame.ShowName, () =>
		{
			playerName.gameObject.SetActive(true);
			enemyName.gameObject.SetActive(true);
		});
        ssVs.AddFrameEvent((int)EventFrame.HideName, () =>
		{
			playerName.gameObject.SetActive(false);
			enemyName.gameObject.SetActive(false);
		});

		// Each character sprite pauses itself at CharaStay, holding the characters on screen.
		ssCharaList.ForEach(ss => ss.AddFrameEvent((int)EventFrame.CharaStay, ss.Pause));

		ssVs.AnimationFinished += _ => onFinish();
		ssVs.Play();
	}


    #endregion


    #region Private Methods

    protected override void destroyAnimations()
	{
		Destroy(ssVs.gameObject);
		Destroy(ssMatchType.gameObject);
		Destroy(ssAdvantageType.gameObject);
		// The character sprites are hidden and stripped of frame events rather than destroyed, so
		// their objects remain in the scene.
		foreach (var ss in ssCharaList)
		{
			ss.gameObject.SetActive(false);
			ss.ClearFrameEvents();
		}
		Destroy(gameObject);
	}

	#endregion
}
