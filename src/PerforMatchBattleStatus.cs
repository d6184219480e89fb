/*
 * Shows the HP and attack totals of the selected cards and marks when a card combo boosts them.
 * UpdateStatus writes the totals into the normal number displays. Only when exactly three cards
 * are passed does it look up their masters, collect the combo ids they share, and switch the
 * matching stat to the combo display with a plus sign and icon for each matching combo.
 * resetComboImages runs at the start of every update, so a combo shown earlier disappears once the
 * selection no longer forms it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Donuts.Common;
using NW   = NetworkModel;
using RES  = NetworkModel.ResTeamBattlePreparation;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///合計HPのUIを操作するクラス
/// </summary>
public class PerforMatchBattleStatus : MonoBehaviour
{
	[SerializeField]
	private ImageString[] normalString;
	[SerializeField]
	private ImageString[] comboString;
	[SerializeField]
	private Image[] comboImage;

	private ImageIndex stringIndex;
	/// <summary>
	/// Each Initialize call narrows every number display by this amount again.
	/// </summary>
	private int ScoreWidth = 4;
	/// <summary>
	/// Maps each combo id to the cards listing it. It is cleared before each combo check and filled
	/// by getCombos.
	/// </summary>
	private Dictionary<int, List<CardMaster>> dic = new Dictionary<int,List<CardMaster>>();

	public void Initialize()
	{
		// 数字を0にセットする
		normalString.ForEach((n) => { n.SetText(0); });
		comboString.ForEach((n) => { n.SetText(0) ; n.gameObject.SetActive(false);});
		comboImage.ForEach((n) => { n.enabled = false; }) ;
		normalString.ForEach((t) => {t.Width -= ScoreWidth;});
		comboString.ForEach((t) => { t.Width -= ScoreWidth; });
	}

	public void UpdateStatus(PerforMatchBattleCard[] cardList, long totalHp, long totalAtk)
	{
		resetComboImages();

		normalString[(int)ImageIndex.Hp].SetText(totalHp);
		normalString[(int)ImageIndex.Atk].SetText(totalAtk);

		// Combos are checked only for a full set of three; with fewer cards, only the normal
		// totals show.
		if (cardList.Length == 3)
		{
			var cards = new PerforMatchBattleCard[3];
			for (int i = 0; i < cardList.Length; i++)
			{
				cards[i] = cardList[i];
			}
			checkCombo(cards, totalHp, totalAtk);
		}
	}

	private void checkCombo(PerforMatchBattleCard[] cards, long hp, long atk)
	{
		CardMaster[] masters = new CardMaster[3];
		for(int i = 0; i < masters.Length; i++)
		{
			masters[i] = CardMaster.GetByPK(cards[i].CardId);
		}

		dic.Clear();
		var comboResults = getCombos(masters.ToList()).ToList();

		if (comboResults.Any())
		{
			foreach(var item in comboResults)
			{
				// Several combos can match, and each one adds its boost display; HpAndAtkUp sets
				// both stats.
				var result = (CardComboEffect)(item.Effect);
				switch (result)
				{
				case CardComboEffect.HpUp:
					setComboParameter(ImageIndex.Hp, hp);
					break;
				case CardComboEffect.AtkUp:
					setComboParameter(ImageIndex.Atk, atk);
					break;
				case CardComboEffect.HpAndAtkUp:
					setComboParameter(ImageIndex.Hp, hp);
					setComboParameter(ImageIndex.Atk, atk);
					break;
				}
			}
		}
		else
		{
			resetComboImages();
		}
	}
	
	private void setComboParameter(ImageIndex index ,long value)
	{
		normalString[(int)index].gameObject.SetActive(false);
		comboString[(int)index].gameObject.SetActive(true);
		// Shows the total followed by a plus, so 1200 becomes 1200+; the value itself is not
		// raised here.
		comboString[(int)index].SetText(value + "+");
		comboImage[(int)index].enabled = true;
	}

	private void resetComboImages()
	{
		normalString.ForEach((t) => { t.gameObject.SetActive(true); });
		comboString.ForEach((t) => { t.gameObject.SetActive(false); });
		comboImage.ForEach((i) => { i.enabled = false; });
	}

	/// <summary>
	/// カードのコンボIdから成立しているコンボを取得します
	/// </summary>
	/// <param name="masters">３枚のカード</param>
	private IEnumerable<ComboMaster> getCombos(List<CardMaster> masters)
	{
		for (int i = 0; i < masters.Count; i += 1)
		{
			if (masters[i] == null)
				continue;
			// ComboIds is a comma-separated list. int.Parse throws FormatException on any entry
			// that is not an integer, and id 0 is skipped.
			masters[i].ComboIds.Split(',').ForEach((idStr) => {
				var id = int.Parse(idStr);
				if (id != 0)
				{
					if (!dic.ContainsKey(id))
					{
						dic.Add(id, new List<CardMaster>());
					}
					dic[id].Add(masters[i]);
				}
			});
		}
		// A combo matches when the number of listings for its id lies between CardNum_1 and
		// CardNum_2, both included. Example: ComboIds 5,0 then 5 then 7 give {5: two cards, 7: one
		// card}, so a combo 5 needing 2 to 3 cards matches. A card that lists an id twice counts
		// twice.
		return MasterBase<ComboMaster>.FindAll(m => dic.ContainsKey(m.ComboId) && dic[m.ComboId].Count >= m.CardNum_1  && !(dic[m.ComboId].Count > m.CardNum_2));
	}

	/// <summary>
	/// These values index normalString, comboString and comboImage, so element 0 must be attack and
	/// element 1 HP in each array.
	/// </summary>
	private enum ImageIndex
	{
		Atk = 0,
		Hp = 1
	}
}
