/*
 * Response for livepvp/unit: the music file expiry as a yyyymmdd number, the event charts offered
 * for the match, and the user's unit list.
 */
namespace NetworkModel
{
    using Donuts.Datas;

    /// <summary>
    /// ライブ譜面ユニット編 レスポンスデータ
    /// </summary>
    public class ResPvpLiveChartUnit : Donuts.Network.BaseResponse
    {
        // CAS連携用
        public static string ApiName = "livepvp/unit";

        // ライブ本体の音楽ファイルの有効期限 yyyymmdd
        [JsonField]
        public long timeLimit { get; private set; }

        // イベント対戦選択譜面情報リスト
        [JsonField]
        public PvpEventChart[] pvpEventChartList { get; private set; }

        // ユーザユニット情報リスト
        [JsonField]
        public LiveStageUnit[] unitList { get; private set; }
    }

    /// <summary>
    /// One offered chart. chartList holds a single Chart, not an array, and isSelected marks
    /// whether it is the current choice.
    /// </summary>
    public class PvpEventChart
    {
        //選択状態かどうか
        [JsonField]
        public bool isSelected { get; private set; }
        //対戦楽曲
        [JsonField]
        public Chart chartList { get; private set; }
    }
}
