/*
 * Holds the fixed card array for one side and runs bulk operations on it: filling the cards from
 * server data, dimming used ones, hiding stat boxes and marking the current round's use order.
 * Selection state lives on each card's IsSelected flag. The totals and GetSelectedCards read that
 * flag on demand, so they reflect whatever ShowSelectFrame and HideSelectFrame last set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene:PerforMatchBattle(Master)が使用するカードグループクラスです。
/// 味方、敵の双方に使用されます。
/// </summary>
public class PerforMatchBattleGroup : MonoBehaviour
{
	[SerializeField]
	public PerforMatchBattleCard[] UnitCards;

	// 味方か相手かを判別する識別子
	private PerforMatchBattleUnitPanel.User userType;

	/// <summary>
	/// 選択されたカードのHPの合計値です
	/// </summary>
	public long TotalSelectedHP
	{
		// Sums Hp over cards whose IsSelected is true, and gives 0 when none is selected. Example:
		// selected cards with 300, 250 and 400 HP give 950.
		get
		{
			return (
				from c
				in UnitCards
				where c.IsSelected
				select c.Hp
				).Sum();
		}
	}

	/// <summary>
	/// 選択されたカードの攻撃力の合計値です
	/// </summary>
	public long TotalSelectedAtk
	{
		get
		{
			return (
				from c
				in UnitCards
				where c.IsSelected
				select c.Atk
				).Sum();
		}
	}

	/// <summary>
	/// グループに属するカードを自分のカードに初期化します
	/// </summary>
	/// <param name="cards">自分のカード情報</param>
	/// <param name="panel">グループを生成したパネル</param>
	public void SetCardsForPlayer(NetworkModel.UnitCard[] cards, PerforMatchBattleUnitPanel panel)
	{
		userType = PerforMatchBattleUnitPanel.User.Player;
		// Data entry i fills UnitCards[i]. The data must not be longer than UnitCards, and slots
		// past its length keep their previous state.
		for (int i = 0; i < cards.Length; i++)
		{
			UnitCards[i].InitializeForPlayer(cards[i], panel);
		}
	}

	/// <summary>
	/// グループに属するカードを相手のカードに初期化します
	/// </summary>
	/// <param name="cards">相手のカード情報</param>
	/// <param name="panel">グループを生成したパネル</param>
	public void SetCardsForRival(NetworkModel.TeamBattleRivalUnitCard[] cards, PerforMatchBattleUnitPanel panel)
	{
		userType = PerforMatchBattleUnitPanel.User.Rival;
		for (int i = 0; i < cards.Length; i++)
		{
			UnitCards[i].InitializeForRival(cards[i], panel);
		}
	}

	/// <summary>
	/// カードの使用状態の更新を行います
	/// </summary>
	/// <param name="card">カードの使用状態</param>
	public void UpdateGroupData(NetworkModel.TeamBattleUnitCardBase[] card)
	{
		// Loops over UnitCards, so the status array needs at least as many entries, in the same
		// order. A card with any other status is left as it is, not restored.
		for (int i = 0; i < UnitCards.Length; i++)
		{
			// 使用済みのカードならunityの上での画像を黒くする
			if (card[i].cardStatus == 1)
			{
				UnitCards[i].BlackOutImage();
			}
		}
	}

	/// <summary>
	/// カードのHP、攻撃力の表示を隠します
	/// </summary>
	public void HideAllCardInfo()
	{
		for (int i = 0; i < UnitCards.Length; i++)
		{
			UnitCards[i].HideInfo();
		}
	}

	/// <summary>
	/// 使用順を表す画像をカードに貼り付けます
	/// </summary>
	/// <param name="orderedCards">すべてのカードの使用順</param>
	/// <param name="curRound">現在のラウンド数</param>
	public void ShowSelectedCard(NetworkModel.TeamBattleRivalUnitOrder[] orderedCards, long curRound)
	{
		// ラウンドごとで使用順の数は異なるので今回のラウンドでは誰が何番目に使用するのかを計算する
		long baseValue = UnitCards.Length * (curRound - 1);
		for (int i = 0; i < UnitCards.Length; i++)
		{
			// orderId counts across rounds, three per round: round 1 holds 1 to 3 and round 2
			// holds 4 to 6. An entry outside the current round leaves its card's frame unchanged.
			if (isCurRoundOrder(orderedCards[i].orderId, curRound) == true)
			{
				// With three cards in round 2, baseValue is 3, so orderId 5 gives 2 and
				// ShowSelectFrame(1) shows the second-use sprite. orderedCards[i] must belong to
				// UnitCards[i].
				long cardOrderNum = orderedCards[i].orderId - baseValue;
				UnitCards[i].ShowSelectFrame((int)(cardOrderNum - 1));
			}
		}
	}

	/// <summary>
	/// カードの使用順がどのラウンドのものか調べます
	/// </summary>
	/// <param name="orderId">使用順（1, 2, 3, 4, 5, ...）</param>
	/// <param name="curRound">現在のラウンド</param>
	/// <returns>引数のカードの使用順が現在のラウンドであればtrue</returns>
	private bool isCurRoundOrder(long orderId, long curRound)
	{
		// The range is open below and closed above. Round 2 accepts orderId 4, 5 and 6 but not 3,
		// since (2-1)*3 = 3 is excluded and 2*3 = 6 is included.
		return ((curRound - 1) * 3) < orderId && orderId <= (curRound * 3);
	}

	/// <summary>
	/// 選択されたカードをList<PerforMatchBattleCard>で返します
	/// </summary>
	/// <returns>選択したカードのList</returns>
	public List<PerforMatchBattleCard> GetSelectedCards()
	{
		List<PerforMatchBattleCard> result = new List<PerforMatchBattleCard>();
		// The result follows array order, not the order in which the cards were selected.
		for (int i = 0; i < UnitCards.Length; i++)
		{
			if (UnitCards[i].IsSelected == true)
			{
				result.Add(UnitCards[i]);
			}
		}
		return result;
	}
}
