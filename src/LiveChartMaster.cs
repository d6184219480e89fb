using System.Linq;
using UnityEngine;

// ReSharper disable once CheckNamespace
/// <summary>
/// 楽曲チャート管理バリューオブジェクト
/// </summary>
public class LiveChartMaster : MasterBase<LiveChartMaster> {
    /// <summary>
    /// [PK] 楽曲ID
    /// </summary>	
    public int MusicId { get; private set; }
    /// <summary>
    /// [PK] 難易度
    /// </summary>	
    public int Difficulty { get; private set; }
    /// <summary>
    /// チャート名
    /// </summary>	
    public string ChartName { get; private set; }
    /// <summary>
    /// 難易度
    /// </summary>	
    public int DifficultyStar { get; private set; }
    /// <summary>
    /// 解放種別
    /// </summary>	
    public int Type { get; private set; }
    /// <summary>
    /// 解放条件リソース種別　　0:なし　　1:チケット　
    /// </summary>	
    public int ResourceType { get; private set; }
    /// <summary>
    /// 解放条件チケット解放時の消費数
    /// </summary>	
    public int ResourceNum { get; private set; }
    /// <summary>
    /// [PK] カテゴリー　0:通常譜面　1:GROOVY譜面
    /// </summary>	
    public int Category { get; private set; }
    /// <summary>
    /// [PK] サブカテゴ 通常：1:Solo　 2:Unit　3:Group　GROOVY：1:A　2:B　3:C
    /// </summary>	
    public int CategorySub1 { get; private set; }
    /// <summary>
    /// [PK] サブカテゴ2 Grooveで使ってる
    /// </summary>	
    public int CategorySub2 { get; private set; }
    /// <summary>
    /// 解放条件：プロデューサーレベル
    /// </summary>	
    public int OpenLevel { get; private set; }
    /// <summary>
    /// クリア報酬　Exp
    /// </summary>	
    public int BaseExp { get; private set; }
    /// <summary>
    /// クリア報酬　資金
    /// </summary>	
    public int BaseMoney { get; private set; }
    /// <summary>
    /// イベントのノート増加倍率　現状イベント無いので0
    /// </summary>	
    public int EventNoteRate { get; private set; }
    /// <summary>
    /// 基礎イベPt
    /// </summary>	
    public int BaseEventPoint { get; private set; }
    /// <summary>
    /// おつかれパーティ報酬カード1
    /// </summary>	
    public int RewardCardId0 { get; private set; }
    /// <summary>
    /// おつかれパーティ報酬カード2
    /// </summary>	
    public int RewardCardId1 { get; private set; }
    /// <summary>
    /// おつかれパーティ報酬カード3
    /// </summary>	
    public int RewardCardId2 { get; private set; }
    /// <summary>
    /// おつかれパーティ報酬カード4
    /// </summary>	
    public int RewardCardId3 { get; private set; }
    /// <summary>
    /// おつかれパーティ報酬カード5
    /// </summary>	
    public int RewardCardId4 { get; private set; }
    /// <summary>
    /// おつかれパーティ報酬カード6
    /// </summary>	
    public int RewardCardId5 { get; private set; }
    /// <summary>
    /// LIVEPVPにおける、基礎得点への倍率
    /// </summary>	
    public int LivepvpRate { get; private set; }
    /// <summary>
    /// 開始時刻
    /// </summary>	
    public int StartTime { get; private set; }
    /// <summary>
    /// 終了時刻
    /// </summary>	
    public int EndTime { get; private set; }
    /// <summary>
    /// チャートの所要時間
    /// </summary>	
    public int Length { get; private set; }
    /// <summary>
    /// 削除フラグ
    /// </summary>	
    public int DeleteFlg { get; private set; }
    /// <summary>
    /// PKによる取得
    /// </summary>
    public new static LiveChartMaster GetByPK(params long[] values) {
        // Needs five keys in the order music, difficulty, category, sub-category 1, sub-category
        // 2. The order differs from the declaration order, since Category is declared after
        // several non-key fields; passing keys in declaration order matches the wrong rows. Fewer
        // than five keys throws IndexOutOfRangeException.
        return Load().FirstOrDefault(d => d.MusicId == values[0] && d.Difficulty == values[1] && d.Category == values[2] && d.CategorySub1 == values[3] && d.CategorySub2 == values[4]);
    }
}
