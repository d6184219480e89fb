/*
 * Binds one attack log entry to a list row. ChangeData casts the incoming list data and fills the
 * song icon, both team name textures, the two gauge numbers, the player name and the level. It
 * then calls the base class, which records the data id and picks the frame sprite from the pickup
 * and selection flags. Start marks the row tappable, so the base click handler toggles selection
 * on it.
 */
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;

/// <summary>
/// 攻撃記録リストのノード部
/// </summary>
public class AttackLogNode : ListNodeBase<AttackLogListData, AttackLogListManager, AttackLogScrollList>
{
    #region SerializeField

    /// <summary>こちらもタップ可能にするためのボタン</summary>
    [SerializeField]
    private Button button;

    /// <summary>楽曲アイコン</summary>
    [SerializeField]
    private LiveStageIcon icon;

    /// <summary>所属チームの名前</summary>
    [SerializeField]
    private RawImage playerType;

    /// <summary>挑んだ相手の所属チームの名前</summary>
    [SerializeField]
    private RawImage rivalType;

    /// <summary>プレイヤー名</summary>
    [SerializeField]
    private Text name;

    /// <summary>レベル表示</summary>
    [SerializeField]
    private Text level;

    /// <summary>挑んで獲得したゲージの表示</summary>
    [SerializeField]
    private ImageString attackPoint;

    /// <summary>チームが獲得したゲージの表示</summary>
    [SerializeField]
    private ImageString teamPoint;

    #endregion   // SerializeField

    #region MonoBehaviour

    // Use this for initialization
    void Start()
    {
        // Without this the base click handler would skip the selection toggle and only handle
        // pickup.
        IsSelectable = true;
    }

    #endregion   // MonoBehaviour

    #region 継承メソッド

    /// <summary>ノード自身の初期化処理</summary>
    public override void ChangeData(int dataId, IListData iData)
    {
        // The argument must be an AttackLogListData, or this cast throws.
        Data = (AttackLogListData)iData;
        // Every entry stays tappable after a rebind, matching the true set in Start.
        IsSelectable = true;

        // 実際にノード自身に埋め込みたいデータを取得してくる
        TeamBattleAttackLog attackLog = Data.Data;

        // 楽曲アイコンを設定
        icon.SetData(attackLog, ChartType.dummy);
        // 機種テクスチャ
        SingletonMonoBehaviour<ResourceManager>.Instance.LoadFromResources<Texture>("PerforMatch/top/teamBattle_2_teamName_" + attackLog.team.ToString("D2"), x => playerType.texture = x);
        // Team textures are named by a zero-padded two-digit team id, so team 3 loads
        // ...teamBattle_2_teamName_03. The texture is assigned inside the load callback rather
        // than here.
        SingletonMonoBehaviour<ResourceManager>.Instance.LoadFromResources<Texture>("PerforMatch/top/teamBattle_2_teamName_" + attackLog.rivalTeam.ToString("D2"), x => rivalType.texture = x);
        // 挑んだ獲得ゲージ
        attackPoint.SetText(attackLog.attackPoint);
        teamPoint.SetText(attackLog.getTeamPoint);
        // プレイヤー名
        name.text = attackLog.userName;
        // レベル
        level.text = "Lv." + attackLog.level.ToString();

        // Called last so that DataId is stored and UpdateData chooses the frame sprite for the
        // data assigned above.
        base.ChangeData(dataId, iData);
    }

    #endregion   // 継承メソッド
}
