/*
 * Confirms the use of a stamina or charisma recovery item and applies it. CreateInstance opens a
 * Yes/No popup showing the item count and the current gauge. Yes sends a use-item request; on
 * success, useItemCorrespond copies the returned status and item count into Player and the list
 * data, and then a result popup opens. isStamina is set once from the item's effect type and
 * decides which gauge the properties read and which status update runs.
 */
using System;
using Donuts;
using Donuts.Network;
using NetworkModel;
using UnityEngine;

public class ItemUseConfirmPopup : MonoBehaviour {
    /// <summary>
    /// Read live from Player on every access, so it changes as soon as the status is updated.
    /// </summary>
    private long gaugeParam
    {
        get
        {
            return isStamina ? Player.Instance.GetCurrentStamina() : Player.Instance.GetCurrentCharisma();
        }
    }

    private long maxParam
    {
        get
        {
            return isStamina ? Player.Instance.UserStatus.maxStamina : Player.Instance.UserStatus.maxCharisma;
        }
    }

	protected PopupItemListData data;
    //スタミナ回復アイテムかどうか
    private bool isStamina;

    /// <summary>
    /// isStamina must be set before the gauge properties are read. Any effect type other than
    /// Stamina is treated as charisma.
    /// </summary>
    public void CreateInstance(PopupItemListData d, Action onCorresponded, Action onFullGauge = null)
    {
        data = d;
        isStamina = data.Master.EffectType == (int)ItemEffectType.Stamina;

        BasePopUp<SimplePopup>.CreateInstance(delegate(SimplePopup popup)
        {
            popup.AddTitle();
            popup.AddTopInformation(MessageID.ItemUseConfirm);
            popup.AddItemUseConfirmArea(data.Master,data.CurItemNum,gaugeParam);

            // The request is only sent from the Yes button; No just closes the popup.
            popup.AddButton(CanvasButton.Type.Yes, delegate{

            	Request<NetworkModel.ResUseItem> connection = ApiClient.Instance.MakeRequest<NetworkModel.ResUseItem>(
	                new StringParam<long>("itemId", data.Master.ItemId	)
	            );
	            
	            connection.OnSuccess += delegate(NetworkModel.ResUseItem res)
	            {
	                SoundManager.Instance.PlaySE(SE.Up);
	                // ポップアップの生成時とポップアップ内容更新の間に処理が挟まっている場合があるのでここで値のコピーをとっておく
	                long oldCurItemNum = data.CurItemNum;
	                // Read before useItemCorrespond, so it holds the gauge value from before the
	                // item took effect.
	                long oldGaugeParam = gaugeParam;
	                useItemCorrespond(res);

	                if (onCorresponded != null)
	                {
	                    onCorresponded();
	                }

	                BasePopUp<SimplePopup>.CreateInstance(
	                    delegate (SimplePopup usedPopup)
	                    {
	                        usedPopup.AddTopInformation(MessageID.ItemUseResult, data.Master.ItemName, isStamina ? "SP" : "CP", data.Master.Effect);
	                        // Shows the pre-use count and gauge captured above, not the updated
	                        // values.
	                        usedPopup.AddItemUseConfirmArea(data.Master, oldCurItemNum, oldGaugeParam);
	                        usedPopup.AddButton(CanvasButton.Type.OK);

	                        // Compares the post-use gauge with the maximum. Only when the gauge is
	                        // exactly full and a handler was given does closing the result popup
	                        // call onFullGauge.
	                        if(gaugeParam == maxParam && onFullGauge != null)
	                        {
	                            usedPopup.OnClose += onFullGauge;
	                        }
	                    });
	            };
	            StartCoroutine(connection.Connect());
            
        	}, CanvasButton.Type.No);
        });

    }
    
    private void useItemCorrespond(NetworkModel.ResUseItem res)
    {
        if (isStamina)
        {
            Player.Instance.UserStatus.UpdateFromUseStaminaItem(res.userStatus);
        }
        else//isCharisma
        {
            Player.Instance.UserStatus.UpdateFromUseCharismaItem(res.userStatus);
        }

        // Every entry with the returned item id gets the new count, and the popup's data gets the
        // same count.
        foreach (NetworkModel.UserItem userItem in Player.Instance.UserItemList)
        {
            if (userItem.itemId == res.userItem.itemId)
            {
                userItem.SetItemNumber(res.userItem.itemNum);
                data.SetCurrentItemNumber(res.userItem.itemNum);
            }
        }
    }
}
