/*
 * Plays the combo step of the battle. Awake puts the battle background image into the background
 * sprite and holds it paused. Play reads both combo lists from the battle response and applies
 * their HP effects to the two battlers. It then shows the player's combo text, followed by the
 * enemy's, and ends the phase from the enemy's completion callback.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Donuts;

public class BattleComboPhase : BattlePhase
{
	[SerializeField]
	private SsSprite ssBackground = null;

	[SerializeField]
	private List<SsSprite> ssCharaList = null;

	[SerializeField]
	private SsSprite ssComboCutin = null;

	private readonly SsIndices BackgroundIndex = new SsIndices(0, 5);
	private readonly SsIndices BackgroundSplitIndex = new SsIndices(0, 6);

	protected override void Awake()
	{
		base.Awake();

		ssBackground.gameObject.SetActive(true);
		ssBackground.SetTextureOfImage(BackgroundIndex, manager.BgImage);
		ssBackground.SetTextureOfImage(BackgroundSplitIndex, manager.BgImage);
		ssBackground.Pause();
	}

	public override void Initialize(TaskQueue queue)
	{
	}

	public override void Play()
	{
		var data = manager.Param.response.Battle.combo;
		List<NetworkModel.Combo> playerComboList = data.playerComboList.ToList();
		List<NetworkModel.Combo> enemyComboList = data.enemyComboList.ToList();

		battlePlayer.AddComboEffectHp(playerComboList);
		battleEnemy.AddComboEffectHp(enemyComboList);

		// The enemy's text starts only in the player's completion callback, so the two sequences
		// run one after the other.
		battlePlayer.ShowComboText(playerComboList, () => {
			battleEnemy.ShowComboText(enemyComboList, onFinish);
		});

		// The comment character appears only when the player has at least one combo.
		if (playerComboList.Any())
		{
			string text = MessageManager.GetMessage(MessageID.BattleConeyCombo);
			showConey(text);
		}
	}

	/// <summary>
	/// Pausing at the show-text frame keeps the comment on screen, because the animation then never
	/// reaches the base class's hide frame.
	/// </summary>
	protected override void onTextAppear()
	{
		ssConey.Pause();
	}

	protected override void destroyAnimations()
	{
		battlePlayer.AbortCombo();
		battleEnemy.AbortCombo();

		hideConey();
		Destroy(ssComboCutin.gameObject);
		ssCharaList.ForEach(ss => Destroy(ss.gameObject));
		Destroy(gameObject);
	}
}
