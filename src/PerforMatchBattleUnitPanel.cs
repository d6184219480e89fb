/*
 * Drives one side's unit panel in the battle setup. Initialize loads the team-type art, shows the
 * name and level, and fills three groups of three card slots. The player's slots come from the
 * first event unit and the rival's from the rival data. Player taps arrive through
 * UpdateSelectUnit, which keeps an ordered stack of up to three chosen cards and enables the
 * manager's next button when the stack is full. The fight and order replies refresh the groups,
 * and the status panel is redrawn with the summed group HP and attack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PerforMatchBattleUnitPanel : MonoBehaviour
{
    public enum User
    {
        Player,
        Rival
    }

    [SerializeField]
    Text userName = null;

    [SerializeField]
    Text level = null;

    [SerializeField]
    Image panelBase = null;

    [SerializeField]
    Image typeIcon = null;

    [SerializeField]
    Image winMark = null;

    [SerializeField]
    Image winMarkReflect = null;

    [SerializeField]
    Image selectWarning = null;

    [SerializeField]
    PerforMatchBattleGroup[] unitGroups = null;

    [SerializeField]
    PerforMatchBattleStatus statusPanel = null;

    [SerializeField]
    PerforMatchBattleManager manager = null;

    private User userType;

    private const float WinMarkLargeSize = 7f;
    private const float WinMarkAnimationTime = 0.7f;
    private const float WinMarkReflectAnimationTime = 0.3f;

    public const int MaxStack = 3;
    const int GroupCount = 3;
    const int PositionCount = 3;

    /// <summary>
    /// Selected cards in pick order, with the latest on top. Stack.ToArray hands them to the status
    /// panel newest first.
    /// </summary>
    private Stack<PerforMatchBattleCard> cardStack;
    public Stack<PerforMatchBattleCard> CardStack
    {
        get { return cardStack; }
    }

    private NetworkModel.TeamBattleRivalUnitCard[] rivalUnit;

    public Image WinMark
    {
        get { return winMark; }
    }

    public Image WinMarkReflect
    {
        get { return winMarkReflect; }
    }

    /// <summary>
    /// Sums each group's selected HP over all three groups. TotalAtk does the same for attack.
    /// </summary>
    public long TotalHP
    {
        get { return unitGroups.Select(g => g.TotalSelectedHP).Sum(); }
    }

    public long TotalAtk
    {
        get { return unitGroups.Select(g => g.TotalSelectedAtk).Sum(); }
    }

    public void Initialize(TaskQueue task, NetworkModel.ResTeamBattlePreparation resPre, long teamType, User user)
    {
        cardStack = new Stack<PerforMatchBattleCard>();

        userType = user;
        // The sprite loads are queued and assigned only when the task runs. A teamType of 2 loads
        // teamBattle_5_frame_02.
        task.EnqueueLoadFromResources<Sprite>("PerforMatch/battle/teamBattle_5_frame_" + teamType.ToString("D2"), s => panelBase.sprite = s);
        task.EnqueueLoadFromResources<Sprite>("PerforMatch/battle/teamBattle_5_type_" + teamType.ToString("D2"), s => typeIcon.sprite = s);
        userName.text = (userType == User.Player ? Player.Instance.UserStatus.userName : resPre.teamBattleRivalStatus.userName);
        long userLevel = (userType == User.Player ? Player.Instance.UserStatus.level : resPre.teamBattleRivalStatus.level);
        level.text = "Lv." + userLevel.ToString();

        statusPanel.Initialize();
        if (user == User.Player)
        {
            var units = Player.Instance.UserEventUnitList[0];
            for (int i = 0; i < GroupCount; i++)
            {
                NetworkModel.UnitCard[] cards = new NetworkModel.UnitCard[PositionCount];
                for (int j = 0; j < PositionCount; j++)
                {
                    // Groups and positions are 1-based in the unit data, so slot (i, j) asks for
                    // group i+1, position j+1. An empty position leaves that slot null.
                    NetworkModel.UnitCard unitCard = units.GetCardFromPosition(i + 1, j + 1);
                    if (unitCard != null)
                        cards[j] = unitCard;
                }
                unitGroups[i].SetCardsForPlayer(cards, this);
            }
        }
        else
        {
            rivalUnit = resPre.teamBattleRivalUnit.teamBattleRivalUnitCardList;

            int cnt = 0;
            for (int i = 0; i < GroupCount; i++)
            {
                var cards = new NetworkModel.TeamBattleRivalUnitCard[PositionCount];
                for (int j = 0; j < PositionCount; j++)
                {
                    // The rival list is read as nine entries ordered by group, then by position.
                    // cnt moves on for every slot, so slot (i, j) reads entry i*3+j; for example,
                    // group 2 position 3 reads entry 5. An entry that does not match its slot
                    // leaves the slot null and is not searched for.
                    if (rivalUnit[cnt].group == i + 1 && rivalUnit[cnt].position == j + 1)
                        cards[j] = rivalUnit[cnt];
                    cnt++;
                }
                unitGroups[i].SetCardsForRival(cards, this);
            }
            // The rival side hides its status panel.
            statusPanel.gameObject.SetActive(false);
        }
    }

    public void UpdatePanelData(NetworkModel.ResTeamBattleFight res)
    {
        var unit = (userType == User.Player ? res.teamBattleUnitCardList : res.teamBattleRivalUnitCardList);
        int cnt = 0;
        for (int i = 0; i < GroupCount; i++)
        {
            var cards = new NetworkModel.TeamBattleUnitCardBase[PositionCount];
            for (int j = 0; j < PositionCount; j++)
            {
                if (unit[cnt].group == i + 1 && unit[cnt].position == j + 1)
                    cards[j] = unit[cnt];
                cnt++;
            }
            unitGroups[i].UpdateGroupData(cards);
        }
    }

    public void UpdateSelectUnit(PerforMatchBattleCard targetCard)
    {
        selectWarning.gameObject.SetActive(false);

        bool isSelected = false;
        foreach (var c in cardStack)
        {
            // A card counts as selected only when both its card id and its user card id match.
            if (c.CardId == targetCard.CardId && c.UserCardId == targetCard.UserCardId)
            {
                isSelected = true;
                break;
            }
        }

        if (isSelected)
        {
            // Tapping a selected card undoes it and every card picked after it. With A, B and C
            // picked in that order, tapping B pops C and then B, leaving A. The next button turns
            // off because the stack is no longer full.
            manager.DisableNextButton();
            int numCards = cardStack.Count;
            for (int i = 0; i < numCards; i++)
            {
                var removeCard = cardStack.Pop();
                removeCard.HideSelectFrame();
                if (removeCard.CardId == targetCard.CardId && removeCard.UserCardId == targetCard.UserCardId)
                {
                    break;
                }
            }
            statusPanel.UpdateStatus(cardStack.ToArray(), TotalHP, TotalAtk);
        }
        else
        {
            // A new card is ignored once three are picked. Its frame shows its 0-based pick order,
            // and the third pick enables the next button.
            if (cardStack.Count < MaxStack)
            {
                cardStack.Push(targetCard);
                targetCard.ShowSelectFrame(cardStack.Count - 1);
                if (cardStack.Count >= MaxStack)
                {
                    manager.ActiveNextButton();
                }
            }
            statusPanel.UpdateStatus(cardStack.ToArray(), TotalHP, TotalAtk);
        }
    }

    public void SetRivalOrder(NetworkModel.TeamBattleRivalUnitOrder[] orderRes)
    {
        var cards = new List<PerforMatchBattleCard>();
        var cnt = 0;
        for (int i = 0; i < GroupCount; i++)
        {
            var res = new NetworkModel.TeamBattleRivalUnitOrder[PositionCount];
            for (int j = 0; j < PositionCount; j++)
            {
                // Uses the same group-major layout as Initialize. Each group then shows the
                // rival's picks for the current round, and its selected cards feed the status
                // panel.
                if (orderRes[cnt].group == i + 1 && orderRes[cnt].position == j + 1)
                    res[j] = orderRes[cnt];
                cnt++;
            }

            unitGroups[i].ShowSelectedCard(res, manager.CurRound);
            var groupCards = unitGroups[i].GetSelectedCards();
            if (groupCards != null)
                cards.AddRange(groupCards);
        }
        statusPanel.UpdateStatus(cards.ToArray(), TotalHP, TotalAtk);
    }

    public void HideAllCardInfo()
    {
        unitGroups.ForEach(g => { g.HideAllCardInfo(); });
    }

    // カードの取得
    public PerforMatchBattleCard[] GetAllUnitCards()
    {
        var array = new List<PerforMatchBattleCard>();
        for (int i = 0; i < GroupCount; i++)
        {
            array.AddRange(unitGroups[i].UnitCards);
        }
        return array.ToArray();
    }

    //=============================
    //勝利マークのアニメーション
    //=============================
    public void PlayWinMarkAnimation()
    {
        InputBlocker.Instance.Block();
        winMark.canvasRenderer.SetAlpha(0f);
        var arg = new CanvasRendererFadeConfig(0f, 1f, WinMarkAnimationTime, this, null);
        winMark.canvasRenderer.FadeAlpha(arg);
        winMark.transform.SetLocalScale(WinMarkLargeSize);
        // Fades in while shrinking from seven times its size to normal size over 0.7 s. iTween
        // then calls finishAnimateWinMark by name on this object, so renaming that method breaks
        // the chain.
        iTween.ScaleTo(winMark.gameObject, iTween.Hash("scale", Vector3.one, "time", WinMarkAnimationTime, "easetype", iTween.EaseType.easeInExpo, "oncomplete", "finishAnimateWinMark", "oncompletetarget", gameObject));
    }

    void finishAnimateWinMark()
    {
        winMarkReflect.gameObject.SetActive(true);

        // The reflection fades from half alpha to zero while scaling to seven times its size over
        // 0.3 s. Then Release is sent to the InputBlocker object, pairing with the Block call in
        // PlayWinMarkAnimation.
        var arg = new CanvasRendererFadeConfig(0.5f, 0f, WinMarkReflectAnimationTime, this, null);
        winMarkReflect.canvasRenderer.FadeAlpha(arg);

        iTween.ScaleTo(winMarkReflect.gameObject,
        iTween.Hash("scale", new Vector3(WinMarkLargeSize, WinMarkLargeSize, WinMarkLargeSize), "time", WinMarkReflectAnimationTime, "easetype", iTween.EaseType.linear, "oncomplete", "Release", "oncompletetarget", InputBlocker.Instance.gameObject));
    }
}
