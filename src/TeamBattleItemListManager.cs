/*
 * Runs the battle item list and links it to the EP gauge and top bonus panels, whose actions use
 * the item with the matching effect type. Using an item asks for confirmation, or offers the shop
 * when none is owned and an undeleted shop entry sells it. ConnectTeamBattleItem sends the use
 * request, updates counts and the list, then restarts the gauge's recovery timer or the bonus
 * score timer depending on the effect type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Donuts;
using Donuts.Network;
using Donuts.Common;
/// <summary>
/// バトル中使用アイテム一覧のマネージャー
/// </summary>
public class TeamBattleItemListManager : ItemListManager
{
    protected const int EnableButtonFlag = 0;

    private PerforMatchEpGauge gaugeManager;

    private PerforMatchTopBonus bonusManager;

    public void MakeList(List<PopupItemListData> data, PerforMatchTopBonus bonusManager, PerforMatchEpGauge gaugeManager, System.Action callback)
    {
        this.gaugeManager = gaugeManager;
        this.bonusManager = bonusManager;
        // Each hook passes its panel along, so the request coroutine runs on that panel and not on
        // this list.
        gaugeManager.RecoverAction = () => {
            this.useTeamBattleItem(ItemEffectType.DancerPotentialUp, gaugeManager);
        };
        bonusManager.PointUpAction = () => {
            this.useTeamBattleItem(ItemEffectType.ModelPotentialUp, bonusManager);
        };
        this.listDatas = data;
        this.MakeList(this.listDatas, delegate {
            callback();
        }, 0f, 0f, -1f, -1f,0);
    }

    public override void UpdateItemList()
    {
        // The stored rows are handed back to the scroll list through SetNewData; MakeList is not
        // called again.
        scrollList.SetNewData(listDatas);
    }

    public void UpdateRecoveryTimer(NetworkModel.EventCp eventCp)
    {
        gaugeManager.OnUseItem(eventCp);
    }

    public void UpdateBonusTimer(long scoreUpTime)
    {
        // The span is the end time minus the current Unix time; for example, an end of 1,000,120
        // at 1,000,000 gives 120.
        long span = scoreUpTime - Utility.GetUnixTime();
        bonusManager.UpdateScoreTimer(PerforMatchTopBonus.TimerType.Item, span);
    }

    private void useTeamBattleItem(ItemEffectType type,MonoBehaviour mono)
    {
        // The first row with a matching effect type is the one used.
        PopupItemListData item_data = this.listDatas.Where((PopupItemListData i) => i.Master.EffectType == (int)type).FirstOrDefault();
        if (item_data.CurItemNum <= 0u)
        {
            // Only shop entries for this item with a delete flag of 0 count as on sale. With none,
            // only a message is shown; otherwise the popup offers the shop's third tab and returns
            // to the status panel.
            List<ShopItemMaster> list = MasterBase<ShopItemMaster>.FindAll((ShopItemMaster m) => m.ShopItemId == item_data.Master.ItemId && m.DeleteFlg == 0);
            if (!list.Any())
            {
                SimplePopup.OkMessageWindow(item_data.Master.ItemName + "がありません。", null);
            }
            else
            {
                BasePopUp<SimplePopup>.CreateInstance(delegate (SimplePopup popup)
                {
                    popup.AddTopInformation(item_data.Master.ItemName + "がありません。\nショップへ移動しますか？", HelpID.None);
                    popup.AddButton(CanvasButton.Type.Yes, delegate
                    {
                        var parameter = new PerforMatchShopBackLoadParameters(PerforMatchTopMenu.PanelType.Status);
                        SceneManager.Instance.ChangeBackParameter(parameter);
                        var param = new ShopLoadParameter(TabLocation.Third);
                        SceneManager.Instance.LoadSubScene(SubScene.Shop, param);

                    }, CanvasButton.Type.No, null, false, false);
                }, PopUpAlphaType.Light);
            }
        }
        else
        {
            BasePopUp<SimplePopup>.CreateInstance(delegate (SimplePopup popup)
            {
                popup.AddTopInformation(item_data.Master.ItemName + "を使用します。\nよろしいですか？", HelpID.None);
                popup.AddButton(CanvasButton.Type.Yes, delegate
                {
                    ConnectTeamBattleItem(item_data,mono);
                }, CanvasButton.Type.No, null, false, false);
            }, PopUpAlphaType.Light);
        }
    }
    public void ConnectTeamBattleItem(PopupItemListData item_data ,MonoBehaviour mono = null)
    {
        var request = ApiClient.Instance.MakeRequest<NetworkModel.ResTeamBattleItem>(
            new StringParam<long>("itemId", item_data.Master.ItemId),
            new StringParam<long>("battleId", 0)
        );
        request.OnSuccess += (res) => {
            Player.Instance.AddItems(res.userItemList);
            // The row's count is set from the server result before the refresh, so node buttons
            // show the new amount.
            item_data.SetCurrentItemNumber(res.userItemList.itemNum);
            this.UpdateItemList();
            SimplePopup.OkMessageWindow(res.userItemList.Master.ItemName + "を\n使用しました。", null);
            ItemEffectType effectType = (ItemEffectType)res.userItemList.Master.EffectType;
            // Dancer potential up restarts the recovery timer from the returned event data. Model
            // potential up plays the sound and updates the bonus timer only when the server
            // reports a score boost.
            if (effectType != ItemEffectType.DancerPotentialUp)
            {
                if (effectType == ItemEffectType.ModelPotentialUp)
                {
                    if (res.teamBattleItemStatus.isScoreUp)
                    {
                        SoundManager.Instance.PlaySE(SE.UseItem, false);
                        this.UpdateBonusTimer(res.teamBattleItemStatus.scoreUpEndTime);
                    }
                }
            }
            else
            {
                this.UpdateRecoveryTimer(res.eventCp);
                SoundManager.Instance.PlaySE(SE.UseItem, false);
            }
        };

        // With no panel given, as on a node tap, the coroutine runs on this manager.
        if(mono == null) mono = this;
        mono.StartCoroutine(request.Connect());
    }
}
