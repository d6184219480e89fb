using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	// プレイヤー団体戦状況
	public class TeamBattleTeamStatus
	{
		// 団体ランキング（最大１００位まで取得）
		[JsonField]
		public long rank { get; private set; }
		
		// 団体ポイント
		[JsonField]
		public long teamPoint { get; private set; }
		
		// 団体戦状況
		[JsonField]
		public long teamStatus { get; private set; }

		// 団体戦状況終了時間
		[JsonField]
		public long teamStatusEndTime { get; private set; }
	}
}
