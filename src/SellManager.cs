/*
 * Sell screen that lists the player's cards and lets the user select up to MaxSelectNumber of
 * them; locked cards cannot be selected. It shows the picked card's details and keeps the status
 * bar's selected count and total price current. Sell is enabled only while something is selected.
 * The confirmation message depends on whether a Platinum-or-higher card is included and whether
 * the money would exceed Player.MaxGold. Confirming sends the selected user card ids, then
 * refreshes the member count, clears the details and reloads the list.
 */
using Donuts;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SellManager : SubSceneBase
{
    protected override Title title { get { return Title.Sell; } }

    [SerializeField]
    private Image infoPanel;

    [SerializeField]
    private Text cardName;

    [SerializeField]
    private Text level;

    [SerializeField]
    private Text hp;

    [SerializeField]
    private Text atk;

    [SerializeField]
    private Text skill;

    [SerializeField]
    private Text leaderSkill;

    [SerializeField]
    private RawImage leaderSkillLocked;

    [SerializeField]
    private Text gold;

    [SerializeField]
    private ButtonGroupManager buttonGroupManager;

    private StatusBar status;

    /// <summary>
    /// Switches between check all and uncheck all as the selection changes.
    /// </summary>
    private CommandButton checkAll;

    private CardListManager cardList;

    private void Start()
    {
        StatusBar.CreateInstance(initTask, s =>
        {
            status = s;
            status.transform.SetParent(transform, false);

            status.AddItem(StatusItem.Type.Members, Player.Instance.UserCardList.Length, Player.Instance.UserStatus.maxCardNum);
            // The sell screen caps selection at MaxSelectNumber.
            status.AddItem(StatusItem.Type.SelectedIdol, 0, ProduceLessonManager.MaxSelectNumber);
            status.AddItem(StatusItem.Type.TotalSellG);
        });

        // Captured by the selection handler below and assigned in the button group callback.
        CommandButton sellButton = null;

        buttonGroupManager.AddButtonGroup(initTask, button =>
        {
            button.SetUnitEdit();
        },
        
        button =>
        {
            checkAll = button;
            button.ChangeType(Title.Sell, CommandButton.Type.CheckAll);
            button.ChangeColor(CommandButton.Color.Blue);
            button.ButtonTapped += () =>
            {
                // With anything selected, the button clears the selection; otherwise it selects up
                // to MaxSelectNumber cards.
                if (cardList.IsSelected())
                {
                    cardList.RemoveCheckAll();
                }
                else
                {
                    cardList.CheckAll(ProduceLessonManager.MaxSelectNumber);
                }
                updateStatusBar();
            };
        },  button =>
            {
                sellButton = button;
                button.ChangeType(Title.Sell, CommandButton.Type.Sell);
                button.Disable();
                button.ButtonTapped += onTapSell;
            });

        CardListPage.CreateInstance(initTask, Player.Instance.UserCardList, c =>
        {
            c.transform.SetParent(transform, false);
            c.ShowInfoPanel = false;
            cardList = c.ListManager;

            // Two handlers on the same pick event: one fills the detail panel, the other
            // recomputes count and total.
            cardList.OnPickuped += data => updateInfo(data.Card);
            cardList.OnPickuped += data => updateStatusBar();
            cardList.Config.CanSelectLocked = false;
            cardList.OnSelectChange += isSelected =>
            {
                sellButton.IsEnabled = isSelected;
                checkAll.ChangeType(Title.Sell, isSelected ? CommandButton.Type.UncheckAll : CommandButton.Type.CheckAll);
            };
        }, null);

        initTask.EnqueueLoadSprite(SpriteID.SellInfoFrame, s => infoPanel.sprite = s);
        initTask.EnqueueLoadTexture("skill_locked04.png", tex => leaderSkillLocked.texture = tex);

        startTask(null);
    }

    private void updateInfo(NetworkModel.UserCard card)
    {
        cardName.text = card.Master.CardName;
        // Shown as current over maximum level, for example "12/40".
        level.text = card.level + "/" + card.Master.MaxLevel;
        hp.text = card.hp.ToString();
        atk.text = card.atk.ToString();
        skill.text = card.Master.SkillMemberMaster.SkillName;
        leaderSkill.text = card.Master.SkillLeaderMaster.SkillName;
        leaderSkillLocked.gameObject.SetActive(card.IsLeaderSkillLocked());
        // "#,0" adds group separators, so 12345 shows as "12,345".
        gold.text = card.GetPrice().ToString("#,0");
    }

    private void clearInfo()
    {
        // Empties every Text under the info panel rather than each field by name.
        infoPanel.GetComponentsInChildren<Text>().ForEach(t => t.text = string.Empty);
        leaderSkillLocked.gameObject.SetActive(false);
    }

    private void updateStatusBar()
    {
        var selected = cardList.GetSelectedData();

        // Total of GetPrice over the selection, 0 when nothing is selected.
        var sum = selected.Select(d => d.Card.GetPrice()).Sum();

        status.ChangeValue(StatusItem.Type.SelectedIdol, selected.Count);
        status.ChangeValue(StatusItem.Type.TotalSellG, sum);
    }

    private void onTapSell()
    {
        var selected = cardList.GetSelectedData();

        // Selling more than MaxSelectNumber cards only shows an error and sends nothing.
        if (selected.Count > ProduceLessonManager.MaxSelectNumber)
        {
            BasePopUp<SimplePopup>.CreateInstance(popup =>
            {
                popup.AddTopInformation(MessageID.SellErrorCardOver, ProduceLessonManager.MaxSelectNumber);
                popup.AddButton(CanvasButton.Type.Yes);
            }, PopUpAlphaType.Light);

            return;
        }

        var sellG = selected.Select(d => d.Card.GetPrice()).Sum();

        var afterG = Player.Instance.UserStatus.money + sellG;

        var containsRare = selected.Any(c => c.Card.Master.Rarity >= Rarity.Platinum);
        // Exceeding MaxGold only changes the confirmation message; the sale can still go ahead.
        var isMax = afterG > Player.MaxGold;

        BasePopUp<SimplePopup>.CreateInstance(popup =>
        {
            popup.AddTitle();
            // Message choice runs in order: rare and over max, rare only, over max only, then the
            // plain confirmation.
            popup.AddTopInformation(StringExtension.ToRed(MessageManager.GetMessage(containsRare && isMax ? MessageID.SellConfirmWithRareAndMax :
                                                                                    containsRare ? MessageID.SellConfirmWithRare :
                                                                                    isMax ? MessageID.SellConfirmWithMax : MessageID.SellConfirm), RedType.ExceptFirst), HelpID.None);

            popup.AddMultiSellArea(selected.Count + "/" + ProduceLessonManager.MaxSelectNumber, sellG);
            popup.AddButton(CanvasButton.Type.Yes, sellConnection, CanvasButton.Type.No, null, false);
        }, PopUpAlphaType.Light);
    }

    private void sellConnection()
    {
        // Ids are read from the selection at confirm time, not from the selection taken when Sell
        // was tapped.
        var userCardIds = cardList.GetSelectedData().Select(c => c.Card.userCardId).ToArray();

        CommonConnection.Instance.SellCards(res =>
        {
            status.ChangeValue(StatusItem.Type.Members, res.userStatus.cardNum);
            clearInfo();
            cardList.RemoveSelectedDatas();
            // updateStatusBar runs after the reload so the count and total reflect the emptied
            // selection.
            cardList.Reload(updateStatusBar, true);
        }, userCardIds);
    }
}
