/*
 * Opening countdown phase. Initialize captures both units, parks the background on its split
 * frame, shifts the two HP bars and their canvases by a screen-dependent offset, and queues
 * loading of each unit's type icon. Awake and Play both turn on the line, HP bars and character
 * sprites, set the HP bar icons and apply the first team's character textures. Play also starts
 * the background, effects and countdown, and ends the phase when the countdown animation finishes.
 * On teardown the background and line jump to their last frame and stay in the scene; this phase's
 * object is only deactivated.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>HP表示や背景の大枠アニメーションを見せるフェイズ。</summary>
public class BattleCountdownPhase : BattlePhase
{
	/// <summary>
	/// CharaAppearEnd is the frame where each character sprite pauses; SplitBackground is the
	/// background frame shown until Play starts it.
	/// </summary>
	private enum EventFrame
	{
		CharaAppearEnd = 13,
		SplitBackground = 175,
	}

	private enum SsSpriteIndex
	{
		HpBarIcon = 4,
	}

	#region Member Variables

	[SerializeField]
	private SsSprite ssCountdown = null;
	[SerializeField]
	private SsSprite ssLine = null;
	[SerializeField]
	private List<SsSprite> ssEffect = null;
	[SerializeField]
	private List<SsSprite> ssHpBar = null;
	[SerializeField]
	private List<SsSprite> ssCharaList = null;
	[SerializeField]
	private SsSprite ssBackground = null;
	[SerializeField]
	private Transform[] canvasHpBars = null;

	private NetworkModel.Unit player;
	private NetworkModel.Unit enemy;

	private Texture2D playerTypeIcon;
	private Texture2D enemyTypeIcon;

	#endregion

	#region Unity Member Methods

	protected override void Awake()
	{
		base.Awake();

		ssLine.gameObject.SetActive(true);
		ssHpBar.ForEach(ss => ss.gameObject.SetActive(true));
		ssHpBar[0].SetTextureAtIndex((int)SsSpriteIndex.HpBarIcon, playerTypeIcon);
		ssHpBar[1].SetTextureAtIndex((int)SsSpriteIndex.HpBarIcon, enemyTypeIcon);
		ssCharaList.ForEach(ss => ss.gameObject.SetActive(true));
		// Each character animation pauses itself at CharaAppearEnd, holding the characters in
		// place after their entrance.
		ssCharaList.ForEach(ss => ss.AddFrameEvent((int)EventFrame.CharaAppearEnd, ss.Pause));

		battlePlayer.SetCountdownCharaTexture(player.teamList[0].cardList);
		battleEnemy.SetCountdownCharaTexture(enemy.teamList[0].cardList);

		// player HP状態への設定
		battlePlayer.SetupHpBar(player.baseHp);
		// The enemy bar starts at the HP before the first turn in which the player (attacker 1)
		// acts, or at full base HP if there is no such turn. For example, base 1000 and a first
		// player turn with beforeHp 800 start the bar at 800.
		var turn = manager.Battle.turn.FirstOrDefault(t => t.attacker == 1);
		battleEnemy.SetupHpBar(enemy.baseHp, turn == null ? enemy.baseHp : turn.beforeHp);
	}

	#endregion

	#region BattleBasePhase Member Methods

	public override void Initialize(TaskQueue queue)
	{
		player = manager.Battle.playerUnit;
		enemy = manager.Battle.enemyUnit;

		// 背景
		ssBackground.AnimFrame = (int)EventFrame.SplitBackground;

		// HPバー
		var positionX = ScreenManager.GetSsPositionX();
		// The player's bar and canvas move by +positionX and the enemy's by -positionX, so the two
		// sides shift the same distance in opposite directions.
		ssHpBar[0].transform.AddPositionX(positionX);
		canvasHpBars[0].AddPositionX(positionX);
		ssHpBar[1].transform.AddPositionX(-positionX);
		canvasHpBars[1].AddPositionX(-positionX);

		queue.EnqueueLoadTexture(player.GetTypeImageFileName(), t => playerTypeIcon = t);
		queue.EnqueueLoadTexture(enemy.GetTypeImageFileName(), t => enemyTypeIcon = t);
	}

	public override void Play()
	{
        ssBackground.Play();
        // line
        ssLine.gameObject.SetActive(true);

		// effect
		ssEffect.ForEach(ss => ss.gameObject.SetActive(true));

		// hp bar
		ssHpBar.ForEach(ss => ss.gameObject.SetActive(true));
		ssHpBar[0].SetTextureAtIndex((int)SsSpriteIndex.HpBarIcon, playerTypeIcon);
		ssHpBar[1].SetTextureAtIndex((int)SsSpriteIndex.HpBarIcon, enemyTypeIcon);

		ssCharaList.ForEach(ss => ss.gameObject.SetActive(true));
		ssCharaList.ForEach(ss => ss.AddFrameEvent((int)EventFrame.CharaAppearEnd, ss.Pause));

		battlePlayer.SetCountdownCharaTexture(player.teamList[0].cardList);
		battleEnemy.SetCountdownCharaTexture(enemy.teamList[0].cardList);

		// countdown
		ssCountdown.gameObject.SetActive(true);
		// += adds to any handler already on the countdown sprite; onFinish ignores any call after
		// the first.
		ssCountdown.AnimationFinished += _ => onFinish();
        SoundManager.Instance.PlaySE(SE.BattleCountDown);
	}

	#endregion

	#region Private Methods

	protected override void destroyAnimations()
	{
		Destroy(ssCountdown.gameObject);
		// Jumping to EndFrame shows the finished background and line at once when the phase is
		// torn down.
		ssBackground.AnimFrame = ssBackground.EndFrame;
		ssLine.AnimFrame = ssLine.EndFrame;

		battlePlayer.SkipHpAnimation();
		battleEnemy.SkipHpAnimation();

		gameObject.SetActive(false);
	}

	#endregion
}
