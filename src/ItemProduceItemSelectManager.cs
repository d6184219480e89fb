/*
 * Sets up item selection for the card from the load parameter and, if requested, opens the card's
 * detail popup once loading is done.
 */
using Donuts;
using NetworkModel;
using UnityEngine;

public class ItemProduceItemSelectManager : SubSceneBase
{
    [SerializeField] private ItemProduceCardPotentialPanel cardPotentialPanel;
    [SerializeField] private ItemProduceItemSelectPanel itemPanel;

    protected override Title title { get { return Title.ItemProduceItemSelect; } }

    private void Start()
    {
        var loadParam = SceneManager.Instance.LoadParameter as ItemProduceItemSelectLoadParameter;
        // Without the right parameter type nothing is initialized and startTask is never called.
        if (loadParam == null) return;

        initialize(loadParam.UserCard);

        startTask(() =>
        {
            if (loadParam.ShowPopup)
            {
                BasePopUp<IdolDetailPopup>.CreateInstance(popup =>
                {
                    // Closing the popup refreshes the panel from the load parameter's card.
                    popup.OnClose += () =>
                    {
                        cardPotentialPanel.UpdateInfo(loadParam.UserCard);
                    };

                    // The popup is given the card stored in the session, not the load parameter's
                    // card, and opens on its third tab.
                    popup.Manager.SetUserCard(Player.Instance.GetSession<UserCard>(SessionKey.ItemProduceItemSelect, null), () =>
                    {
                        popup.Show();
                        popup.Manager.Tabs[TabLocation.Third].Select();
                    }, false);
                }, PopUpAlphaType.Light);
            }
        });
    }

    private void initialize(UserCard card)
    {
        cardPotentialPanel.Initialize();

        cardPotentialPanel.UpdateInfo(card);

        itemPanel.Initialize(initTask, card);
    }
}
