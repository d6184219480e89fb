/*
 * Wraps one opponent entry for the attack selection list. When the entry is built, it caches the
 * opponent's win and lose counts from the match result records.
 */
using System.Linq;
using NetworkModel;
using UnityEngine;

/// <summary>挑むリストのデータ部</summary>
public class AttackSelectListData : IListData
{
    #region プロパティ
    /// <summary>常駐データ</summary>
    public TeamBattleAttackList Data { get; private set; }

    public long WinNum { get; private set; }
    public long LoseNum { get; private set; }

    #endregion   // プロパティ

    #region 継承メソッド
    public bool IsSelected { get; set; }

    public bool IsPickuped { get; set; }
    #endregion   // 継承メソッド

    /// <summary>勝敗の種類</summary>
    private enum ResultType
    {
        /// <summary>
        /// These are compared as integers against matchResultType: None is 0, Win is 1, Lose is 2.
        /// </summary>
        None = 0,
        Win,
        Lose,
    }

    public AttackSelectListData(TeamBattleAttackList data)
    {
        IsSelected = false;
        IsPickuped = false;
        Data = data;
        // First throws if no record has the Win or Lose type, so every entry needs both records.
        WinNum = data.matchResultInfo.First(r => r.matchResultType == (int)ResultType.Win).matchResultNum;
        LoseNum = data.matchResultInfo.First(r => r.matchResultType == (int)ResultType.Lose).matchResultNum;
    }
}
