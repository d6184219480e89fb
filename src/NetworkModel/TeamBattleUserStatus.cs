/*
 * Player's team battle status: team, event points and ranking, point-up flags, end times, event
 * stamina, next reward, match results, win streak and held items. The point-up flags are held as
 * long, not bool. nextRewardList holds a single NextReward object, not an array. All members are
 * JsonField properties with private setters.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	// プレイヤー団体戦の状況
	public class TeamBattleUserStatus
	{
		//　団体戦に参加する団体
		[JsonField]
		public long team { get; private set; }
		
		// ポイント
		[JsonField]
		public long numEventPoint { get; private set; }
		
		// ランキング
		[JsonField]
		public long numEventRanking { get; private set; }
		
		// ポイントＵＰ開催中フラグ（/スペシャルイベント）
		[JsonField]
		public long isPointUpTimeEvent { get; private set; }
		
		// ポイントＵＰ開催中フラグ（アイテム使用）
		[JsonField]
		public long isPointUpTimeItem { get; private set; }
		
		// かち残り勇者 攻撃ｘｘｘ倍終了時間
		[JsonField]
		public long eventStatusEndTime { get; private set; }
		
		// アイテムランダンスタン終了予定時間
		[JsonField]
		public long itemStatusEndTime { get; private set; }

		/// <summary>
		/// Event stamina count, maximum and recovery time.
		/// </summary>
		[JsonField]
		public EventCp eventCp { get; private set; }
		
		[JsonField]
		public NextReward nextRewardList { get; private set; }
		
		/// <summary>
		/// Match result entries, held as an array.
		/// </summary>
		[JsonField]
		public MatchResultInfo[] matchResultInfo { get; private set; }
		
		/// <summary>
		/// Current win streak count, held as a long.
		/// </summary>
		[JsonField]
		public long straightWins { get; private set; }
		
		/// <summary>
		/// Items held for the event; may be empty or null, so check before use.
		/// </summary>
		[JsonField]
		public UserItem[] userItemList { get; private set; }
	}
	
	/// <summary>
	/// Event stamina state; numPoint is normally compared against maxPoint.
	/// </summary>
	public class EventCp
	{
		// スタミナ「ポイント」所持数
		[JsonField]
		public long numPoint { get; private set; }
		
		// スタミナ「ポイント」最大保持数
		[JsonField]
		public long maxPoint { get; private set; }
		
		// スタミナ「ポイント」回復時間
		[JsonField]
		public long recoveryTime { get; private set; }
	}
}
