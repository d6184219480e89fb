/*
 * Shows one opponent in the attack selection list and starts a match when tapped. Awake sets the
 * styles of the four number displays, then calls the base Awake to find the manager and content.
 * ChangeData picks the frame, rank digit and icon frame color from serialized arrays indexed by
 * team and ranking, and fills the texts and numbers. It then loads the leader card face through a
 * callback and calls the base to refresh the frame sprite. OnTap opens a confirmation popup whose
 * OK button loads the battle sub-scene for the opponent's user id.
 */
using System;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Donuts;
using Donuts.Common;

/// <summary>
/// 挑むリストのノード部
/// </summary>
public class AttackSelectNode : ListNodeBase<AttackSelectListData, AttackSelectListManager, AttackSelectScrollList>
{
    #region SerializeField

    /// <summary>枠</summary>
    [SerializeField]
    private Image frame;

    /// <summary>順位</summary>
    [SerializeField]
    private Image rankNum;

    /// <summary>ユーザー名</summary>
    [SerializeField]
    private Text userName;

    /// <summary>レベル</summary>
    [SerializeField]
    private Text lv;

    /// <summary>アイコンのテクスチャ</summary>
    [SerializeField]
    private RawImage icon;

    [SerializeField]
    private Image iconFrame;

    /// <summary>アイコン枠</summary>
    [SerializeField]
    private Sprite[] rivalFrames;

    /// <summary>
    /// Indexed directly by team id, unlike rivalFrames, so it needs one more slot than the highest
    /// team id.
    /// </summary>
    [SerializeField]
    private Color[] iconFrameColors;

    /// <summary>順位</summary>
    [SerializeField]
    private Sprite[] rankNums;

    /// <summary>挑む相手のアタック</summary>
    [SerializeField]
    private ImageString rivalAtk;
    /// <summary>挑む相手のHP</summary>
    [SerializeField]
    private ImageString rivalHp;

    /// <summary>相手が勝った回数</summary>
    [SerializeField]
    private ImageString rivalWin;

    /// <summary>相手が負けた回数</summary>
    [SerializeField]
    private ImageString rivalLose;

    #endregion   // SerializeField

    #region MonoBehaviour

    /// <summary>起動時処理</summary>
    void Awake()
    {
        // Attack and HP use the unit style, while the win and lose counts use the gauge style.
        rivalAtk.Initialize(ImageString.Type.LiveStageUnit);
        rivalHp.Initialize(ImageString.Type.LiveStageUnit);
        rivalWin.Initialize(ImageString.Type.LiveStageGauge);
        rivalLose.Initialize(ImageString.Type.LiveStageGauge);
        // Selectableの名前を使っているので注意
        IsSelectable = true;

        // The base Awake is not virtual, so this Awake hides it and must call it explicitly.
        // Otherwise listManager and scrollList stay unset.
        base.Awake();
    }
    #endregion

    #region 継承メソッド
    /// <summary>ノード自身の初期化処理</summary>
    public override void ChangeData(int dataId, IListData iData)
    {
        Data = (AttackSelectListData)iData;
        // 技術勇名へ攻撃を行う情報
        TeamBattleAttackList p = Data.Data;

        // テクスチャ差し替え
        frame.sprite = rivalFrames[p.team - 1];

        // teamRanking is used directly as the index, so rankNums must be longer than any ranking
        // value received.
        rankNum.sprite = rankNums[p.teamRanking];

        // This uses the same team id without subtracting one: team 1 reads iconFrameColors[1].
        iconFrame.color = iconFrameColors[p.team];

        // 各種設定
        userName.text = p.userName;
        lv.text = "Lv." + p.level;
        rivalAtk.SetText(p.unitAtk);
        rivalHp.SetText(p.unitHp);
        rivalWin.SetText(Data.WinNum);
        rivalLose.SetText(Data.LoseNum);

        // アイコンのテクスチャを更新
        var data = Data;
        // Data is captured before the load. If the node is rebound to another entry before the
        // texture arrives, the stale texture is dropped instead of replacing the newer icon.
        SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(CardMaster.GetCardFaceFileName(p.leaderFaceId), t2d => { if (ReferenceEquals(Data, data)) icon.texture = t2d; });

        // 親クラスの処理を呼ぶ
        base.ChangeData(dataId, iData);
    }

    // タップおよびシーン遷移処理
    public void OnTap()
    {
        BasePopUp<SimplePopup>.CreateInstance(
            popup =>
            {
                popup.AddTitle();
                // The team's display name comes from the card type master, looked up by the team
                // id.
                popup.AddTopInformation(CardTypeMaster.GetByPK(new [] { Data.Data.team }).TypeName + "チームの\n" + Data.Data.userName + "とマッチしますか？", HelpID.None);
                popup.AddButton(CanvasButton.Type.OK, () =>
                {
                    // Only the opponent's user id is handed to the battle sub-scene.
                    var parameter = new PerforMatchPreBattleLoadParameters(Data.Data.userId);
                    Donuts.Common.SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.PerforMatchBattle, parameter);
                }, CanvasButton.Type.Cancel);
            }, PopUpAlphaType.Light);
    }
    #endregion
}
