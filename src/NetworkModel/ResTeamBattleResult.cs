/*
 * Team battle result response: event outcome, reward arrays for enemies defeated and for win
 * streaks, experience and money gained with a level-up flag, and the player's resulting status.
 * Both reward arrays are null when no reward threshold was reached, so callers must check them
 * before iterating. All members are JsonField properties with private setters, so other code reads
 * them without assigning.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	// 団体戦バトルリザルト情報
	public class ResTeamBattleResult : BaseResponse
	{
		/// <summary>
		/// API name string paired with this response type.
		/// </summary>
		public static string ApiName = "teambattle/result";
		
		// バトルイベント情報
		[JsonField]
		public TeamBattleEventResult teamBattleEventResult { get; private set; }
		
		// イベント報酬情報（条件未到達の場合はnull）敵撃破数
		[JsonField]
		public RewardEventAchieve[] rewardEventAchieveList { get; private set; }
		
		// イベント報酬情報（条件未到達の場合はnull）連勝数
		[JsonField]
		public RewardEventStraightWins[] rewardEventStraightWinsList { get; private set; }
		
		// 獲得ＥＸＰ
		[JsonField]
		public long getExp { get; private set; }
		
		// レベルアップフラグ
		[JsonField]
		public bool levelUpFlg { get; private set; }
		
		// 獲得ジェム
		[JsonField]
		public long getMoney { get; private set; }
		
		// ユーザステータス情報
		[JsonField]
		public UserStatusForTeamBattleResult userStatus { get; private set; }
	}
	
	/// <summary>
	/// Player level, experience and money as carried in this result, all held as long.
	/// </summary>
	public class UserStatusForTeamBattleResult
	{
		// プレイヤーレベル
		[JsonField]
		public long level { get; private set; }
		
		// プレイヤー経験値
		[JsonField]
		public long exp { get; private set; }
		
		// ジェム
		[JsonField]
		public long money { get; private set; }
	}

	// イベント報酬情報（条件未到達の場合はnull）
	public class RewardEventStraightWins
	{
		// 連勝数境界値
		[JsonField]
		public long border { get; private set; }
		
		// 報酬種別
		[JsonField]
		public long rewardType { get; private set; }
		
		// 報酬アイテム
		[JsonField]
		public long rewardId { get; private set; }
		
		// 報酬数
		[JsonField]
		public long rewardNum { get; private set; }
	}

	/// <summary>
	/// Event outcome of one battle; every member is a long except the bonus-time flag.
	/// </summary>
	public class TeamBattleEventResult
	{
		/// <summary>
		/// Match outcome held as a numeric code, not an enum.
		/// </summary>
		[JsonField]
		public long matchResultType { get; private set; }

		/// <summary>
		/// Player event point value, kept apart from getUserEventPoint below.
		/// </summary>
		[JsonField]
		public long userEventPoint { get; private set; }

		[JsonField]
		public long getUserEventPoint { get; private set; }

		[JsonField]
		public long eventRanking { get; private set; }

		[JsonField]
		public long getTeamPoint { get; private set; }

		[JsonField]
		public long attackTeamPoint { get; private set; }

		/// <summary>
		/// Win streak count; compare it with RewardEventStraightWins.border, the streak threshold
		/// for a reward.
		/// </summary>
		[JsonField]
		public long straightWins { get; private set; }

		/// <summary>
		/// Only bool in this class; the other fields are numeric.
		/// </summary>
		[JsonField]
		public bool isBonusTime { get; private set; }
		
	}
}
