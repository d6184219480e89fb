using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One side of a battle: its HP bar, its characters and its part of each turn. The attacking side
/// plays the turn and brings the other side's HP from beforeHp to afterHp.
/// </summary>
public class Battler : MonoBehaviour
{
	public enum Type
	{
		Player,
		Enemy,
	}

	private const float AttackTime = 0.8f;
	private const float DamageTime = 0.5f;
	private const float ComboTime = 1.0f;

	#region Member Variables

	[SerializeField]
	private Type type;
	[SerializeField]
	private BattleHpGauge hpGauge = null;
	[SerializeField]
	private List<SsSprite> ssCountdownCharaList = null;
	[SerializeField]
	private List<SsSprite> ssVsCharaList = null;
	[SerializeField]
	private List<SsSprite> ssTeamCharaList = null;
	[SerializeField]
	private List<SsSprite> ssBonusList = null;
	[SerializeField]
	private SsSprite ssAttack = null;
	[SerializeField]
	private SsSprite ssDamage = null;
	[SerializeField]
	private SsSprite ssChangeTeam = null;
	[SerializeField]
	private SsSprite ssCombo = null;
	[SerializeField]
	private Text damageText = null;
	[SerializeField]
	private Text comboText = null;
	[SerializeField]
	private Text turnText = null;

	/// <summary>
	/// Empty until SetVsCharaTexture, so showTeam's bounds check finds no team.
	/// </summary>
	private NetworkModel.Team[] teams = new NetworkModel.Team[0];
	private Battler opponent;

	public long Hp { get; private set; }

	/// <summary>Shows a comment; only the player side is given one.</summary>
	public Action<string> ShowConey { private get; set; }

	#endregion

	#region Public Methods

	public void SetupHpBar(long maxHp)
	{
		SetupHpBar(maxHp, maxHp);
	}

	public void SetupHpBar(long maxHp, long currentHp)
	{
		Hp = currentHp;
		hpGauge.SetUp(type, maxHp);
		hpGauge.Animate(Hp);
	}

	public void SetCountdownCharaTexture(NetworkModel.BattleCard[] cards)
	{
		setCardTextures(ssCountdownCharaList, cards);
	}

	public void SetVsCharaTexture(NetworkModel.Team[] teams)
	{
		this.teams = teams;
		// The vs list gets every team's cards in order. The team list starts on team 0.
		setCardTextures(ssVsCharaList, teams.SelectMany(t => t.cardList).ToArray());
		if (teams.Length > 0)
		{
			setCardTextures(ssTeamCharaList, teams[0].cardList);
		}
	}

	public void ShowBonus(NetworkModel.TypeEffect[] effects)
	{
		// Positions start at 1; a position without a bonus sprite is passed over.
		foreach (var position in effects.SelectMany(e => e.positionList))
		{
			var index = (int)position - 1;
			if (index >= 0 && index < ssBonusList.Count)
			{
				ssBonusList[index].gameObject.SetActive(true);
				GameUtility.Replay(ssBonusList[index]);
			}
		}
	}

	public void ChangeTeam(NetworkModel.Turn turn)
	{
		showTeam(turn);
		ssChangeTeam.gameObject.SetActive(true);
		GameUtility.Replay(ssChangeTeam);
	}

	public void PlayTurn(NetworkModel.Turn turn, Action onFinish)
	{
		StartCoroutine(playTurn(turn, onFinish));
	}

	/// <summary>Shows the state after the last turn at once.</summary>
	public void ToLastState(long afterHp, long n, NetworkModel.Turn turn)
	{
		// Ends any running turn or combo; their onFinish is not called.
		StopAllCoroutines();
		Hp = afterHp;
		turnText.text = n.ToString();
		showTeam(turn);
		hpGauge.Animate(Hp);
		// Animate then SkipAnimation makes the bar jump to Hp.
		hpGauge.SkipAnimation();
	}

	public void AbortTurn()
	{
		StopAllCoroutines();
		ssAttack.gameObject.SetActive(false);
		ssDamage.gameObject.SetActive(false);
		damageText.gameObject.SetActive(false);
	}

	public void AddComboEffectHp(List<NetworkModel.Combo> combos)
	{
		// Hp takes the whole bonus at once; ShowComboText expects it to be added already.
		Hp += combos.Sum(c => c.effectHp);
	}

	public void ShowComboText(List<NetworkModel.Combo> combos, Action onFinish)
	{
		StartCoroutine(showComboText(combos, onFinish));
	}

	public void AbortCombo()
	{
		StopAllCoroutines();
		ssCombo.gameObject.SetActive(false);
		comboText.gameObject.SetActive(false);
		hpGauge.Animate(Hp);
		hpGauge.SkipAnimation();
	}

	public void SkipHpAnimation()
	{
		hpGauge.SkipAnimation();
	}

	#endregion

	#region Private Methods

	private IEnumerator playTurn(NetworkModel.Turn turn, Action onFinish)
	{
		turnText.text = turn.turnNum.ToString();
		if (turn.skillActivatedList != null && turn.skillActivatedList.Any())
		{
			SoundManager.Instance.PlaySE(SE.BattleShowMemberSkill);
			if (ShowConey != null)
			{
				ShowConey(MessageManager.GetMessage(MessageID.BattleConeyCheer));
			}
		}

		ssAttack.gameObject.SetActive(true);
		GameUtility.Replay(ssAttack);
		SoundManager.Instance.PlaySE(SE.BattleAttack);
		yield return new WaitForSeconds(AttackTime);
		ssAttack.gameObject.SetActive(false);

		// The attacker writes the opponent's Hp and bar; its own Hp is not changed.
		var target = getOpponent();
		if (target != null)
		{
			target.Hp = turn.afterHp;
			target.hpGauge.Animate(turn.afterHp);
			target.ssDamage.gameObject.SetActive(true);
			GameUtility.Replay(target.ssDamage);
		}
		damageText.text = turn.totalDamage.ToString();
		damageText.gameObject.SetActive(true);
		SoundManager.Instance.PlaySE(SE.BattleDamage);
		yield return new WaitForSeconds(DamageTime);

		damageText.gameObject.SetActive(false);
		if (target != null)
		{
			target.ssDamage.gameObject.SetActive(false);
		}
		onFinish();
	}

	private IEnumerator showComboText(List<NetworkModel.Combo> combos, Action onFinish)
	{
		// Hp already holds the combo bonus, so the bar climbs from the value before it.
		long hp = Hp - combos.Sum(c => c.effectHp);
		// E.g. Hp 1000 after bonuses of 100 and 50: the bar starts from 850 and goes to 950, then
		// to 1000.
		foreach (var combo in combos)
		{
			hp += combo.effectHp;
			ssCombo.gameObject.SetActive(true);
			GameUtility.Replay(ssCombo);
			comboText.text = "+" + combo.effectHp;
			comboText.gameObject.SetActive(true);
			SoundManager.Instance.PlaySE(SE.BattleShowCombo);
			hpGauge.Animate(hp);
			yield return new WaitForSeconds(ComboTime);
		}
		ssCombo.gameObject.SetActive(false);
		comboText.gameObject.SetActive(false);
		onFinish();
	}

	/// <summary>Each team pair lasts two turns, so turns 1-2 show team 0, 3-4 team 1, and so on.</summary>
	private void showTeam(NetworkModel.Turn turn)
	{
		// Turn 1 and 2 give 0, turn 4 gives 1. Turn 0 also gives 0, since integer division rounds
		// toward zero.
		var index = (int)((turn.turnNum - 1) / 2);
		if (index >= 0 && index < teams.Length)
		{
			setCardTextures(ssTeamCharaList, teams[index].cardList);
		}
	}

	private void setCardTextures(List<SsSprite> sprites, NetworkModel.BattleCard[] cards)
	{
		for (int i = 0; i < cards.Length && i < sprites.Count; i++)
		{
			// Held in a local so the load callback writes to this sprite.
			var sprite = sprites[i];
			ResourceManager.Instance.LoadTexture(CardMaster.GetCardFileName(cards[i].cardId), t => sprite.SetTextureAtIndex(0, t));
		}
	}

	/// <summary>The other side is the other Battler under the same parent.</summary>
	private Battler getOpponent()
	{
		if (opponent == null && transform.parent != null)
		{
			// Cached after the first find. Only siblings count; with none, the damage text shows
			// without a target.
			opponent = transform.parent.GetComponentsInChildren<Battler>(true).FirstOrDefault(b => b != this && b.transform.parent == transform.parent);
		}
		return opponent;
	}

	#endregion
}
