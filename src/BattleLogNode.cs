/*
 * Shows one battle log entry in a recycled list node. ChangeData copies the record's user name,
 * date, remarks and win or lose sprite into the UI, then starts an asynchronous face texture load
 * that is dropped if the node is rebound first. The detail button opens the other-players info sub
 * scene for whichever record the node holds when it is tapped.
 */
using Divine;
using Donuts.Common;
using UnityEngine;
using UnityEngine.UI;

public class BattleLogNode : ListNodeBase<BattleLogListData, BattleLogListManager, BattleLogScrollList>
{
    #region SerializeField
    public enum Type
    {
        Attacker = 1,
        Defender = 2
    }

    [SerializeField]
    private RawImage faceImage;

    [SerializeField]
    private Image resultImage;

    [SerializeField]
    private Text userName;

    [SerializeField]
    private Text battleDate;

    [SerializeField]
    private Text remarks;

    [SerializeField]
    private CanvasButton detailButton;

    [SerializeField]
    private Sprite winImage;

    [SerializeField]
    private Sprite loseImage;

    private int bindCount;

    #endregion SerializeField

    #region Overrideメソッド

    void Start()
    {
        detailButton.SetType(CanvasButton.Type.Detail);
        // Subscribed once in Start, while Data changes on every rebind, so the handler always acts
        // on the current record.
        detailButton.ButtonTapped += this.detailButtonCallback;
    }

    public override void ChangeData(int dataId, IListData iData)
    {
        Data = (BattleLogListData)iData;
        // Selectability follows the record's IsSelected, which the data constructor sets to true.
        IsSelectable = Data.IsSelected;

        // Face loads asynchronously; a late callback from an earlier binding is ignored once
        // this node is rebound.
        var binding = ++bindCount;
        var fileName = CardMaster.GetOrDefault(Data.History.profileCardId).GetCardFaceFileName();
        SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(fileName,
            t => { if (binding == bindCount) faceImage.texture = t; });

        // Every record that is not a win, whatever its winOrLose value, shows the lose sprite.
        resultImage.sprite = Data.DidWin ? this.winImage : this.loseImage;
        userName.text = Data.History.userName;
        battleDate.text = Data.History.battleDate;
        remarks.text = Data.Remarks;

        base.ChangeData(dataId, iData);
    }

    #endregion Overrideメソッド

    #region コールバック

    /// <summary>
    /// 詳細画面に遷移
    /// </summary>
    private void detailButtonCallback()
    {
        // Reads userId at tap time, so it follows the latest ChangeData.
        var param = new OtherPlayersInfoLoadParameter(Data.History.userId);
        SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.OtherPlayersInfo, param);
    }

    #endregion コールバック
}
