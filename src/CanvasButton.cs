/*
 * A UnitButton whose label sprite is chosen by the Type enum. Each Type member is defined as a
 * SpriteID value, so a Type casts straight to the sprite to load. SetType loads that sprite
 * asynchronously through ResourceManager, puts it on the first child's Image and resizes the image
 * to the sprite's native size, then runs the optional callback. For the No, Back and Cancel types,
 * SetType also switches the tap sound to the cancel sound at once, without waiting for the load.
 */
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
        /// <summary>
        /// None is 0 and is not tied to a named SpriteID; SetType still casts it like any other
        /// value.
        /// </summary>
        None = 0,

        // 横110
        Yes = (int)SpriteID.ButtonLabelYes,

        No = (int)SpriteID.ButtonLabelNo,
        Back = (int)SpriteID.ButtonLabelBack,
        OK = (int)SpriteID.ButtonLabelOK,

        // 横150
        Grouping = (int)SpriteID.ButtonLabelGrouping,

        GroupLesson = (int)SpriteID.ButtonLabelGroupLesson,
        Sell = (int)SpriteID.ButtonLabelSell,

        // 横170
        UnitChange = (int)SpriteID.ButtonLabelUnitChange,

        Confirm = (int)SpriteID.ButtonLabelConfirm,
        Remove = (int)SpriteID.ButtonLabelRemove,
        Use = (int)SpriteID.ButtonLabelUse,
        PurchaseInShop = (int)SpriteID.ButtonLabelPurchaseInShop,

        Decide = (int)SpriteID.ButtonLabelDecide,
        TypeChange = (int)SpriteID.ButtonLabelTypeChange,

        // 横190
        Plus = (int)SpriteID.ButtonLabelPlus,

        Minus = (int)SpriteID.ButtonLabelMinus,

        // 横210
        AllocateAll = (int)SpriteID.ButtonLabelAllocateAll,

        SelectQuantity = (int)SpriteID.ButtonLabelSelectQuantity,

        // 横230
        Purchase = (int)SpriteID.ButtonLabelPurchase,

        SeventhCoinBuy = (int)SpriteID.ButtonLabelSeventhCoinBuy,

        // 横250
        Cancel = (int)SpriteID.ButtonLabelCancel,

        Send = (int)SpriteID.ButtonLabelSend,
        Modify = (int)SpriteID.ButtonLabelModify,
        Friend = (int)SpriteID.ButtonLabelFriend,
        Detail = (int)SpriteID.ButtonLabelDetail,
        Search = (int)SpriteID.ButtonLabelSearch,
        SkillDetail = (int)SpriteID.ButtonLabelSkillDetail,
        ChangeIdol = (int)SpriteID.ButtonLabelChangeIdol,
        EditComment = (int)SpriteID.ButtonLabelEditComment,
        FindOtherType = (int)SpriteID.ButtonLabelFindOtherType,
        Battle = (int)SpriteID.ButtonLabelBattle,
        CollectGuard = (int)SpriteID.ButtonLabelCollectGuard,

        // 横270
        On = (int)SpriteID.ButtonLabelOn,

        Off = (int)SpriteID.ButtonLabelOff,

        // 横290
        PlayMovie = (int)SpriteID.ButtonLabelPlayMovie,

        Change = (int)SpriteID.ButtonLabelChange,
        Slow = (int)SpriteID.ButtonLabelSlow,
        Normal = (int)SpriteID.ButtonLabelNormal,
        Fast = (int)SpriteID.ButtonLabelFast,

        // 若干垂れる系
        AutoCalibration = (int)SpriteID.ButtonLabelAutoCalibration,

        TestLive = (int)SpriteID.ButtonLabelTestLive,
        DeleteVoice = (int)SpriteID.ButtonLabelDeleteVoice,
        DownloadVoice = (int)SpriteID.ButtonLabelDownloadVoice,

        Maintenance = (int)SpriteID.ButtonLabelMaintenance,
        ListDownload = (int)SpriteID.ButtonLabelListDownload,
        ListDownloadDone = (int)SpriteID.ButtonLabelListDownloadDone,
    }

    /// <summary>
    /// Button types that get the cancel tap sound instead of the default one.
    /// </summary>
    private readonly Type[] cancelSETypes = new Type[]
                                               {
                                                   Type.No,
                                                   Type.Back,
                                                   Type.Cancel,
                                               };

    /// <summary>
    /// The buttonType argument decides both the label sprite and, for cancel-like types, the tap
    /// sound.
    /// </summary>
    public void SetType(Type buttonType, System.Action loaded = null)
    {
        // The cast is valid because every Type member except None is declared as a SpriteID value.
        ResourceManager.Instance.LoadSprite(
            (SpriteID)buttonType,
            (sprite) =>
                {
                    // OBJの下には共通でキャッシュバックグラウンドが入るので取得
                    GameObject childObject = base.gameObject.transform.GetChild(0).gameObject;

                    // SetNativeSize makes the image the sprite's pixel size, so each label keeps
                    // its own width, as the width groups in the enum show.
                    Image cacheBackGround = childObject.GetComponent<Image>();
                    cacheBackGround.sprite = sprite;
                    cacheBackGround.SetNativeSize();
                    // loaded runs only after the sprite has arrived and been applied.
                    if (loaded != null)
                    {
                        loaded();
                    }
                });

        // This runs right after the load is requested, not after it finishes. Types outside the
        // list leave tapSe unchanged, so SetType(Cancel) followed by SetType(OK) keeps the cancel
        // sound.
        if (this.cancelSETypes.Contains(buttonType))
        {
            this.tapSe = SE.ButtonCancel;
        }
    }
}
