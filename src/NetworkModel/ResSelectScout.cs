using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
	/// <summary>
	/// スカウト場選択レスポンス
	/// </summary>
	public class ResSelectScout : BaseResponse
	{
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "scout/select";

        /// <summary>
        /// 都市リスト
        /// </summary>
        [JsonField]
        public City[] cityList { get; private set; }
        
        /// <summary>
        /// レイドバトル
        /// </summary>
        [JsonField]
        public RaidBattle raidBattle { get; private set; }

    }
}
