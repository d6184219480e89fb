using Donuts.Network;
using Donuts.Datas;
namespace NetworkModel
{
    /// <summary>
    /// お知らせ
    /// </summary>
    public class ResNewInformation : BaseResponse
    {
        /// <summary> APIパス </summary>
        public static string ApiName = "mypage/information";

        /// <summary> インフォメーションリスト </summary>
        [JsonField]
        public Information[] informationList { get; private set; }
        /// <summary> 「もっとみる」フラグ </summary>
        [JsonField]
        public bool seesMore { get; private set; }
    }

    /// <summary>
    /// インフォメーション
    /// </summary>
    public class Information
    {
        /// <summary> 更新種別　1:リマスター更新　2:新シナリオ解放 </summary>
        [JsonField]
        public long infoType { get; private set; }
        /// <summary> 更新日時</summary>
        [JsonField]
        public string infoParam { get; private set; }
    }
}
