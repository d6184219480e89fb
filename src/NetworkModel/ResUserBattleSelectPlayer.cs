/*
 * Opponent selection response: the player's status, a target collection item with its held count,
 * and an array of candidate opponents. Each opponent carries identity, level, type id, friend
 * counts, win and loss record and profile card id. All members are JsonField properties with
 * private setters.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	public class ResUserBattleSelectPlayer : BaseResponse
	{
		public static string ApiName = "stage/battle/select";

		/// <summary>
		/// Player status as a UserStatusForPointChange object.
		/// </summary>
		[JsonField]
		public UserStatusForPointChange userStatus{ get; private set; }

		// レアハンター情報
		[JsonField]
		public TargetCollection targetCollection { get; private set;	}
		
		/// <summary>
		/// Candidate opponents; may be empty or null, so check before indexing.
		/// </summary>
		[JsonField]
		public Enemy[] enemyList { get; private set; }
	}
	
	/// <summary>
	/// One candidate opponent; every field is a long except userName.
	/// </summary>
	public class Enemy
	{
		// ユーザID
		[JsonField]
		public long userId { get; private set; }
		
		// ユーザー名
		[JsonField]
		public string userName { get; private set; }
		
		// レベル
		[JsonField]
		public long level { get; private set; }
		
		// きらめきタイプ
		[JsonField]
		public long userTypeId { get; private set; }
		
		// 友達数
		[JsonField]
		public long friendNum { get; private set; }
		
		// 最大友達数
		[JsonField]
		public long maxFriendNum { get; private set; }
		
		// 勝利数
		[JsonField]
		public long winNum { get; private set; }
		
		// 敗北数
		[JsonField]
		public long loseNum { get; private set; }
		
		// プロフィールカードID
		[JsonField]
		public long profileCardId { get; private set; }
	}
	
	// レアハンター情報
	public class TargetCollection
	{
		// レアハンターターゲット アイテムID
		[JsonField]
		public long collectionItemId { get; private set; }
		
		// レアハンターターゲット 個数
		[JsonField]
		public long retentionNum { get; private set; }
	}
}
