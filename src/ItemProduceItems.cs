/*
 * Shows one produce item's texture and owned count, and a tap opens a two-step popup flow that
 * ends in a server request. The first popup picks a quantity and the second confirms it. Each one
 * opens the other through OnClose, and selectedItemNum carries the chosen count between them.
 * SetData must run before a tap, because the popups and the request read the itemMaster and
 * potential it sets. On success the response is merged into the player's cached potential and
 * items, the back target becomes item selection for this card, and the result sub-scene is loaded.
 */
using Donuts;
using Donuts.Network;
using Donuts.Common;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;

public class ItemProduceItems : MonoBehaviour
{
    [SerializeField]
    private RawImage itemImage;

    [SerializeField]
    private Text itemNum;

    [SerializeField]
    private Button button;

    [SerializeField]
    private Sprite popupTitle;

    private UserCard card;

    /// <summary>
    /// Owned count cached by SetData; a tap does nothing while it is zero.
    /// </summary>
    private int playerItemNum;

    private ItemMaster itemMaster;

    private Potential potential;
    /// <summary>
    /// Count chosen in the selection popup and sent as useNum; each new tap resets it to 1 before
    /// the popup opens.
    /// </summary>
    private long selectedItemNum;

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Initialize(UserCard card)
    {
        this.card = card;

        button.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlaySE(SE.ButtonTap);
            if (playerItemNum != 0)
            {
                selectedItemNum = 1;
                createSelectedPopup();
            }
        });
    }

    private void createSelectedPopup()
    {
        BasePopUp<SimplePopup>.CreateInstance(popup =>
        {
            popup.AddTitle(popupTitle);
            popup.AddTopInformation(MessageManager.GetMessage(MessageID.ItemProduceSelectItemNum,itemMaster.ItemName));
            popup.AddItemProduceUseItemArea(card, potential, itemMaster, (int)selectedItemNum);
            // OK only queues the confirmation on OnClose, so it opens after this popup has closed.
            // The last argument is true when this potential already equals the card type's
            // SkillPotential.
            popup.AddButton(CanvasButton.Type.OK, () =>
            {
                selectedItemNum = popup.SelectedProduceItem;
                popup.OnClose += createConfirmPopup;
            }, CanvasButton.Type.Cancel, null, potential.potential == card.GetPotentialCard(potential.cardTypeId).SkillPotential);
        }, PopUpAlphaType.Light);
    }

    private void createConfirmPopup()
    {
        BasePopUp<SimplePopup>.CreateInstance(popup =>
        {
            popup.AddTitle();
            popup.AddTopInformation(MessageManager.GetMessage(MessageID.ItemProduceConfirmSelectedItemNum, itemMaster.ItemName,selectedItemNum));
            popup.AddItemProduceUseItemArea(card, potential, itemMaster,(int)selectedItemNum,false);
            popup.AddButton(CanvasButton.Type.Yes, () =>
            {
                connectitemProduceResult();
                SoundManager.Instance.PlaySE(SE.UseItem);
            }, CanvasButton.Type.No, () =>{
                // Choosing No goes back to the selection popup, which reopens with the count
                // picked before.
                popup.OnClose += createSelectedPopup;
            },false);
        }, PopUpAlphaType.Light);
    }

    private void connectitemProduceResult()
    {
        var request = SingletonBase<ApiClient>.Instance.MakeRequest<ResItemProduceResult>(
            new StringParam<long>("potentialGroup", card.Potential.potentialGroup),
            new StringParam<long>("itemId", itemMaster.ItemId),
            new StringParam<long>("cardTypeId", potential.cardTypeId),
            new StringParam<long>("useNum", selectedItemNum)
        );

        request.OnSuccess += res =>
        {
            // Only the first returned potential is merged. It is matched in the cached data by
            // potentialGroup and then by cardTypeId, and First throws if either lookup finds
            // nothing.
            var afterPotential = res.userCardPotential.potentialList[0];
            var p = Player.Instance.UserCardPotential.First(po => po.potentialGroup == res.userCardPotential.potentialGroup)
                .potentialList.First(po => po.cardTypeId == afterPotential.cardTypeId);
            Copier.CopyProperty(afterPotential , p);

            Player.Instance.AddItems(res.userItem);

            // Session and back parameter are set before loading the result, so Back from the
            // result scene returns to item selection for this card.
            Player.Instance.SetSession(SessionKey.ItemProduceItemSelect, card);
            SceneManager.Instance.ChangeBackParameter(new ItemProduceItemSelectLoadParameter(card, true));

            var passData = new ItemProduceResultLoadParameter(res, card.Master);
            
            SceneManager.Instance.LoadSubScene(SubScene.ItemProduceResult, passData, false, false);
        };

        StartCoroutine(request.Connect());
    }

    /// <summary>
    /// 外から呼ばれる。
    /// </summary>
    public void SetData(Texture image, long itemId, Potential potential)
    {
        itemImage.texture = image;
        this.potential = potential;
        itemMaster = ItemMaster.GetByPK(itemId);
        playerItemNum = (int)itemMaster.GetPlayerItemIdNum();
        itemNum.text = playerItemNum.ToString();
    }

}
