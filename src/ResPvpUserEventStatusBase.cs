using Common = Donuts.Common;
using Datas = Donuts.Datas;
using NetworkModel;

/// ドナツで生成されたクラスのため、ゲーム開発において編集予定はありません。
/// 非同期通信で任意のデータをやり取りする際に使用します。

public class ResPvpUserEventStatusBase : ResPvpEventStatus
{
    /// <summary>
    /// ユーザーレート（交流のみ）
    /// </summary>
    [Datas.JsonField]
    public long rating { get; private set; }
    /// <summary>
    /// ユーザーレート区分
    /// </summary>
    [Datas.JsonField]
    public long ratingClass { get; private set; }
    /// <summary>
    /// 交流対戦情報（交流のみ）
    /// </summary>
    [Datas.JsonField]
    public MatchResultInfo[] matchResultInfo { get; private set; }
    /// <summary>
    /// 連勝数<br />
    /// ※交流対戦時、ランクマッチ対戦時のみ算出対象
    /// </summary>
    [Datas.JsonField]
    public long straightWins { get; private set; }
}
