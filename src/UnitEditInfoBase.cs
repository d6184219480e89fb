/*
 * Holds a unit of 3 groups with 3 positions each and converts between that layout and flat card
 * lists. Initialize reads cards from a saved unit by 1-based group and position, and SetCards
 * fills the groups in row order from a list. GetCards and GetCardIds read them back in that same
 * order. UpdateNumber raises OnUpdateStatus so listeners can refresh.
 */
using System.Linq;
using NetworkModel;
using UnityEngine;

public class UnitEditInfoBase : MonoBehaviour {
    private const int GroupCount = 3;
    private const int PositionCount = 3;

    [SerializeField]
    protected UnitEditGroup[] groups;

    public event System.Action OnUpdateStatus;

    public long TotalHP {
        // Sums the group totals on every read.
        get { return groups.Select((g) => g.TotalHP).Sum(); }
    }

    public long TotalAtk {
        get { return groups.Select((g) => g.TotalAtk).Sum(); }
    }

    public int MaxCardCount {
        get {
            return GroupCount * PositionCount;
        }
    }

    /// <summary>ユニットの内容をセットする.</summary>
    public void Initialize(UserUnitBase unit) {
        for (int i = 0; i < GroupCount; i++) {
            var cards = new UserCard[PositionCount];

            for (int pos = 0; pos < PositionCount; pos++) {
                // Unit positions are 1-based. Empty positions stay null in the array.
                var card = unit.GetCardFromPosition(i + 1, pos + 1);

                if (card != null) {
                    cards[pos] = card.UserCard;
                }
            }

            groups[i].SetCards(cards);
        }
    }

    public void UpdateNumber() {
        if (this.OnUpdateStatus != null) {
            this.OnUpdateStatus();
        }
    }

    /// <summary>カードのリストをセットする.</summary>
    public void SetCards(System.Collections.Generic.List<UserCard> unit) {
        for (int group = 0; group < GroupCount; group++) {
            var cards = new UserCard[PositionCount];

            for (int pos = 0; pos < PositionCount; pos++) {
                // Flat index: group 1, position 2 gives 5. Indexes past the end of the list leave
                // nulls, which empties those slots.
                int index = (group * PositionCount) + pos;

                if (index < unit.Count) {
                    cards[pos] = unit[index];
                }
            }

            groups[group].SetCards(cards);
        }
    }

    /// <summary>UserCardのリストを取得する.</summary>
    public System.Collections.Generic.List<UserCard> GetCards() {
        var result = new System.Collections.Generic.List<UserCard>();

        for (int i = 0; i < GroupCount; i++) {
            for (int n = 0; n < PositionCount; n++) {
                // Empty slots add null, so the list always has 9 entries.
                result.Add(groups[i].Cards[n].Data);
            }
        }

        return result;
    }

    /// <summary>カードIDのリストを取得する.</summary>
    public System.Collections.Generic.List<long> GetCardIds() {
        var result = new System.Collections.Generic.List<long>();
        // A 0 comes before the 9 card ids, so the result has 10 entries. Empty slots give 0.
        result.Add(0);

        result.AddRange(GetCards().Select((c) => (c != null) ? c.userCardId : 0));

        return result;
    }
}
