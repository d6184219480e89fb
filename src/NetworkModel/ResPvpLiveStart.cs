namespace NetworkModel
{
    using Donuts.Datas;

    /// <summary>
    /// ライブ曲開始 レスポンスデータ
    /// </summary>
    public class ResPvpLiveStart : ResLiveStageStart, IResPvpBase
    {
        // CAS連携用
        public static string ApiName = "livepvp/start";

        // ライブ本体の音楽ファイルの有効期限 yyyymmdd
        [JsonField]
        public long timeLimit { get; private set; }

        // 次の接続の猶予秒数
        [JsonField]
        public long nextConnectionFrame { get; private set; }

        // ユーザの強制選択アクション
        [JsonField]
        public long userNextAction { get; private set; }
    }
}
