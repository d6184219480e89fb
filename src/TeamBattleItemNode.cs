/*
 * Battle item row whose button depends on stock. With none left, the button becomes a shop link,
 * disabled when no undeleted shop entry sells the item; otherwise it becomes a Use button. A tap
 * opens the shop's third tab, refuses the item type that can only be called during battle, or
 * confirms and sends the use request through TeamBattleItemListManager.
 */
using System.Collections.Generic;
using System.Linq;
using Donuts;
using Donuts.Common;
/// <summary>
/// バトル中使用アイテム一覧のテクスチャが持つスクリプト
/// </summary>
public class TeamBattleItemNode : ItemNode
{
    public override void ChangeData(int dataId, IListData data)
    {
        base.ChangeData(dataId, data);
        if (Data.CurItemNum <= 0u)
        {
            button.SetType(CanvasButton.Type.PurchaseInShop);
            List<ShopItemMaster> list = MasterBase<ShopItemMaster>.FindAll((ShopItemMaster m) => m.ShopItemId == Data.Master.ItemId && m.DeleteFlg == 0);
            if (!list.Any())
            {
                button.Disable();
            }
            else
            {
                button.Enable();
            }
        }
        else
        {
            this.button.Enable();
            button.SetType(CanvasButton.Type.Use);
        }
    }
    protected override void setPerforMatchAction()
    {
        if (Data.CurItemNum <= 0u)
        {
            // After shopping this path returns to the item panel, while the list manager's gauge
            // path returns to the status panel.
            var param = new PerforMatchShopBackLoadParameters(PerforMatchTopMenu.PanelType.Item);
            SceneManager.Instance.ChangeBackParameter(param);
            var param2 = new ShopLoadParameter(TabLocation.Third);
            SceneManager.Instance.LoadSubScene(SubScene.Shop, param2);
        }
        else if (Data.Master.EffectType == (int)ItemEffectType.SpyConey)
        {
            SimplePopup.OkMessageWindow(Data.Master.ItemName + "はバトル中のみ呼ぶ事ができます。", null);
        }
        else
        {
            BasePopUp<SimplePopup>.CreateInstance(delegate (SimplePopup popup)
            {
                popup.AddTopInformation(Data.Master.ItemName + "を使用します。\nよろしいですか？", HelpID.None);
                popup.AddButton(CanvasButton.Type.Yes, delegate
                {
                    var teamListM = (TeamBattleItemListManager)listManager;
                    teamListM.ConnectTeamBattleItem(Data);
                }, CanvasButton.Type.No, null, false, false);
            }, PopUpAlphaType.Light);
        }
    }
}
