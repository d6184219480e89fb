/*
 * Shared logic for unit edit screens. Initialize sets the card list to single, draggable picks. A
 * picked card shows its stats in the status bar, and a decided card shows its skill in a popup.
 * OnTapAutoEdit fills the unit greedily by HP plus attack. IsChanged is set whenever the unit
 * changes, both here and by DraggingImage.
 */
using System.Collections.Generic;
using NetworkModel;
using UnityEngine;

using Donuts;

/// <summary>
/// 編成画面の共通部分のクラス
/// </summary>
public class UnitEditCommonPart : MonoBehaviour {
    [SerializeField]
    private UnitEditInfoBase info;

    [SerializeField]
    private UnityEngine.UI.Text statusBarHP;

    [SerializeField]
    private UnityEngine.UI.Text statusBarAtk;

    [SerializeField]
    private UnityEngine.UI.Text statusBarType;

    /// <summary>
    /// When true, auto edit ignores the charisma cost limit.
    /// </summary>
    [SerializeField]
    private bool allowCostOver;

    [SerializeField]
    private Sprite popupTitleSkill;
    
    public bool IsChanged { get; set; }

    private CardListPage cardList;
    private List<NetworkModel.UserCard> allCards;
    private List<NetworkModel.UserCard> savedUnit;
    private System.Func<NetworkModel.UserCard, bool> savedFilter;

    public void Initialize(CardListPage cardList, List<NetworkModel.UserCard> allCards) {
        this.cardList = cardList;
        this.allCards = allCards;

        cardList.ShowInfoPanel = false;
        cardList.ListManager.Config.IsDraggable = true;
        cardList.ListManager.Config.IsMultiSelect = false;
        cardList.ListManager.Config.ShowUseProfileLabel = false;
        cardList.ListManager.Config.ShowUseUnitLabel = false;
        cardList.ListManager.Config.ShowUseEventUnitLabel = false;
        
        cardList.ListManager.OnPickuped += (data) => {
            statusBarHP.text = data.Card.hp.ToString();
            statusBarAtk.text = data.Card.atk.ToString();
            statusBarType.text = data.Card.Master.CardTypeMaster.TypeName;
        };

        cardList.ListManager.OnDecided += (data) => {
            BasePopUp<SimplePopup>.CreateInstance((popup) => {
                popup.AddTitle(popupTitleSkill);
                popup.AddSkillDetail(data.Card);
            }, PopUpAlphaType.Light);
        };
    }

    /// <summary>
    /// Fills the unit with the strongest cards by total status, skipping a card that would take the
    /// cost over the player's charisma unless cost over is allowed.
    /// </summary>
    public void OnTapAutoEdit() {
        // Sorts a copy, so allCards keeps its order.
        var cards = new List<NetworkModel.UserCard>(allCards);
        cards.Sort(compareByTotalStatus);

        var unit = new List<NetworkModel.UserCard>();
        long cost = 0;
        long maxCost = Player.Instance.UserStatus.maxCharisma;
        foreach (var card in cards) {
            // Stops at the slot count, 9 (3 groups of 3).
            if (unit.Count == info.MaxCardCount) {
                break;
            }
            // A card over the limit is skipped, but later cheaper cards can still fit. For
            // example, with max 20 and cost 15, a cost-8 card is skipped and a cost-5 card brings
            // the total to 20.
            if (!allowCostOver && cost + card.Master.Cost > maxCost) {
                continue;
            }
            cost += card.Master.Cost;
            unit.Add(card);
        }

        // Cards beyond the list length leave empty slots.
        info.SetCards(unit);
        info.UpdateNumber();
        IsChanged = true;
    }

    private static int compareByTotalStatus(NetworkModel.UserCard a, NetworkModel.UserCard b) {
        // The reversed compare sorts by hp + atk, highest first. Ties get no fixed order because
        // List.Sort is unstable.
        return (b.hp + b.atk).CompareTo(a.hp + a.atk);
    }
}
