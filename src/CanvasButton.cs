using Donuts.Common;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

/// <summary>ボタン</summary>
public class CanvasButton : UnitButton
{
    /// <summary>ボタン種類一覧</summary>
    public enum Type
    {
        None = 0,

        // 横110
        Yes = (int)SpriteID.ButtonYes,

        No = (int)SpriteID.ButtonNo,
        Back = (int)SpriteID.ButtonBack,
        OK = (int)SpriteID.ButtonOk,

        // 横150
        Grouping = (int)SpriteID.ButtonGrouping,

        GroupLesson = (int)SpriteID.ButtonGroupLesson,
        Sell = (int)SpriteID.ButtonSell,

        // 横170
        UnitChange = (int)SpriteID.ButtonUnitChange,

        Confirm = (int)SpriteID.ButtonConfirm,
        Remove = (int)SpriteID.ButtonRemove,
        Use = (int)SpriteID.ButtonUse,
        PurchaseInShop = (int)SpriteID.ButtonPurchaseInShop,

        Decide = (int)SpriteID.ButtonDecide,
        TypeChange = (int)SpriteID.ButtonTypeChange,

        // 横190
        Plus = (int)SpriteID.ButtonPlus,

        Minus = (int)SpriteID.ButtonMinus,

        // 横210
        AllocateAll = (int)SpriteID.ButtonAllocateAll,

        SelectQuantity = (int)SpriteID.ButtonSelect,

        // 横230
        Purchase = (int)SpriteID.ButtonPurchase,

        SeventhCoinBuy = (int)SpriteID.ButtonSeventhCoinBuy,

        // 横250
        Cancel = (int)SpriteID.ButtonCancel,

        Send = (int)SpriteID.ButtonSend,
        Modify = (int)SpriteID.ButtonModify,
        Friend = (int)SpriteID.ButtonFriend,
        Detail = (int)SpriteID.ButtonDetail,
        Search = (int)SpriteID.ButtonSearch,
        SkillDetail = (int)SpriteID.ButtonSkillDetail,
        ChangeIdol = (int)SpriteID.ButtonChangeIdol,
        EditComment = (int)SpriteID.ButtonEditComment,
        FindOtherType = (int)SpriteID.ButtonFindOtherType,
        Battle = (int)SpriteID.ButtonBattle,
        CollectGuard = (int)SpriteID.ButtonCollectGuard,

        // 横270
        On = (int)SpriteID.ButtonOn,

        Off = (int)SpriteID.ButtonOff,

        // 横290
        PlayMovie = (int)SpriteID.ButtonPlayMovie,

        Change = (int)SpriteID.ButtonChange,
        Slow = (int)SpriteID.ButtonSlow,
        Normal = (int)SpriteID.ButtonNormal,
        Fast = (int)SpriteID.ButtonFast,

        // 若干垂れる系
        AutoCalibration = (int)SpriteID.ButtonAutoCalibration,

        TestLive = (int)SpriteID.ButtonTestLive,
        DeleteVoice = (int)SpriteID.ButtonDeleteVoice,
        DownloadVoice = (int)SpriteID.ButtonDownloadVoice,

        Maintenance = (int)SpriteID.ButtonMaintenance,
    }

    /// <summary>
    /// These types play the cancel sound effect; all other types keep the tap sound already set.
    /// </summary>
    private readonly Type[] cancelSETypes = new Type[]
                                               {
                                                   Type.No,
                                                   Type.Back,
                                                   Type.Cancel,
                                               };

    public void SetType(Type buttonType, System.Action loaded = null)
    {
        // Each enum value is the sprite ID cast directly, so None (0) requests sprite ID 0.
        ResourceManager.Instance.LoadSprite(
            (SpriteID)buttonType,
            (sprite) =>
                {
                    // OBJの下には共通でキャッシュバックグラウンドが入るので取得
                    GameObject childObject = base.gameObject.transform.GetChild(0).gameObject;

                    Image cacheBackGround = childObject.GetComponent<Image>();
                    cacheBackGround.sprite = sprite;
                    cacheBackGround.SetNativeSize();
                    if (loaded != null)
                    {
                        loaded();
                    }
                });

        // The sound effect is set right away, before the asynchronous sprite load completes.
        if (this.cancelSETypes.Contains(buttonType))
        {
            this.tapSe = SE.ButtonCancel;
        }
    }
}
