/*
 * Lists the player's cards that can be used for item production and lets one be chosen. Start
 * filters the cards first, then queues the status bar showing their count and a single-select card
 * list; picking a card refreshes the potential panel and deciding a selectable card loads the item
 * selection sub scene with it.
 */
using System.Collections.Generic;
using NetworkModel;
using System.Linq;
using Donuts;
using UnityEngine;
public class ItemProduceCardSelectManager : SubSceneBase
{
    StatusBar status;
    CardListManager cardList;
    List<UserCard> cards = new List<UserCard>();

    protected override Title title { get { return Title.ItemProduceCardSelect; } }

    private void Start()
    {
        // Computed before the queued callbacks below run, so the status bar count and the list
        // both see the filtered set.
        this.cards = Player.Instance.UserCardList.Where(canProduce).ToList();

        // ステータスバー
        StatusBar.CreateInstance(
            initTask,
            (s) =>
            {
                this.status = s;
                status.transform.SetParent(transform, false);

                this.status.AddItem(StatusItem.Type.TargetMembers, cards.Count);
            }
        );

        // Initialized before the list is created so the pickup handler below always has a ready
        // panel.
        cardPotentialPanel.Initialize();
        // アイドルリスト
        CardListPage.CreateInstance(
            initTask,
            cards,
            (c) =>
            {
                c.transform.SetParent(transform, false);
                c.ShowInfoPanel = false;
                // Single select, and cards used in units, events or the profile are still
                // selectable.
                c.FilterCategory = ComboCategory.ItemProduceFilter;
                c.ListManager.Config.IsMultiSelect = false;
                c.ListManager.Config.CanSelectUseUnit = true;
                c.ListManager.Config.CanSelectEventUnit = true;
                c.ListManager.Config.CanSelectUseProfile = true;

                cardList = c.ListManager;
                cardList.OnPickuped += (data) =>
                {
                    cardPotentialPanel.UpdateInfo(data.Card);
                };
                cardList.OnDecided += onDecided;
                cardList.NoCardType = CardListManager.NoCardTextureType.ItemProduce;
            },
            null
        );

        startTask();
    }

    private void onDecided(CardListData data)
    {
        // Non-selectable cards are ignored on decision.
        if (data.IsSelectable)
        {
            var param = new ItemProduceItemSelectLoadParameter(data.Card);
            SceneManager.Instance.LoadSubScene(SubScene.ItemProduceItemSelect, param);
        }
    }

    [SerializeField] private ItemProduceCardPotentialPanel cardPotentialPanel;

    /// <summary>
    /// Needs rarity above Bronze, a real card type, and at least one of skill or type potential.
    /// </summary>
    bool canProduce(UserCard c)
    {
        return isOverBS(c) && haveCardType(c) && (haveSkillPotential(c) || haveTypePotential(c));
    }

    bool haveCardType(UserCard c)
    {
        return c.Master.CardTypeId != (int)CardType.NoType; // いるかどうかは疑問だけど一応チェック
    }

    bool isOverBS(UserCard c)
    {
        // Bronze is excluded.
        return c.Master.RarityId > (int)Rarity.Bronze;
    }

    bool haveLeaderSkill(UserCard c)
    {
        return c.Master.LeaderSkillId > 0;
    }

    bool haveSkillPotential(UserCard c)
    {
        return c.Master.SkillPotential > 0;
    }

    bool haveTypePotential(UserCard c)
    {
        return c.Master.TypePotential > 0;
    }
}
