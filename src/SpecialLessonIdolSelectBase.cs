/*
 * Base class for the two card selection screens of the special lesson. Start builds the status
 * bar, the button group and the card list on initTask, then runs the queue. A subclass must
 * therefore fill cards before calling base.Start, since the status bar shows cards.Count and the
 * card list is built from cards. Choosing a card calls onDecided, which does nothing here and is
 * overridden by each screen.
 */
using Donuts.Common;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;

/// <summary>
/// SpecialLesson画面でアイドル選択を行うシーンの基底クラス
/// </summary>
public class SpecialLessonIdolSelectBase : SpecialLessonBase
{
    [SerializeField]
    private ButtonGroupManager buttonGroupManager;
    protected List<UserCard> cards;

    protected virtual bool isPartner { get { return false; } }

    protected virtual void Start()
    {
        setStatusBar();
        setButtonGroup();
        setCardList();
        startTask();
    }

    protected void setStatusBar()
    {
        StatusBar.CreateInstance(initTask, s =>
        {
            s.transform.SetParent(transform, false);
            s.AddItem(StatusItem.Type.TargetMembers, cards.Count);
            s.AddItem(StatusItem.Type.LessonG, calculateCost());
            s.AddItem(StatusItem.Type.PossesedG, Player.Instance.UserStatus.money);
        });
    }

    protected void setButtonGroup()
    {
        buttonGroupManager.AddButtonGroup(initTask, button =>
        {
            button.SetUnitEdit();
        });
    }

    protected void setCardList()
    {
        CardListPage.CreateInstance(initTask, cards, cardList =>
        {
            cardList.transform.SetParent(transform, false);
            cardList.FilterCategory = ComboCategory.SpecialLessonFilter;
            cardList.ListManager.Config.IsMultiSelect = false;
            // Locked cards can be chosen as a base but not as a partner, where isPartner is true.
            cardList.ListManager.Config.CanSelectLocked = !isPartner;
            cardList.ListManager.NoCardType = CardListManager.NoCardTextureType.SpecialLesson;
            cardList.ListManager.OnDecided += onDecided;
        });
    }

    /// <summary>
    /// この画面でアイドルを選択された時の処理
    /// </summary>
    /// <param name="data"></param>
    protected virtual void onDecided(CardListData data)
    { }
}
