/*
 * User-versus-user battle result that implements IResBattleResult by exposing its typed battle as
 * BattleBase and the enemy's name. BattleForUserBattleResult in turn overrides Result to return a
 * ResultForUserBattle carrying a trap flag and card collection completion data. Code holding only
 * the interface reaches the battle and its result through these base-typed members.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	// プレイヤー対戦戦闘リザルト情報
	public class ResUserBattleResult : BaseResponse, IResBattleResult
	{
		public static string ApiName = "stage/battle/result";
		
		[JsonField]
		public EnemyUserStatus enemyUserStatus { get; private set; }
		
		[JsonField]
		public BattleForUserBattleResult battle { get; private set; }

		/// <summary>
		/// Upcast of the typed battle field; returns null when battle is null.
		/// </summary>
		public BattleBase Battle {
			get {
				return battle;
			}
		}
		
		/// <summary>
		/// Reads userName from enemyUserStatus, which must be non-null when this is called.
		/// </summary>
		public string EnemyName() {
			return enemyUserStatus.userName;
		}
	}
	
	public class BattleForUserBattleResult : BattleBase
	{
		[JsonField]
		public ResultForUserBattle result { get; private set; }

		/// <summary>
		/// Exposes the typed result field through the base Result property; null when result is
		/// null.
		/// </summary>
		public override Result Result {
			get {
				return result;
			}
		}
	}
	
	public class ResultForUserBattle : Result
	{
		// 罠結界使用フラグ
		[JsonField]
		public bool trapFlg { get; private set; }

		/// <summary>
		/// Collection completion data attached to a user battle result.
		/// </summary>
		[JsonField]
		public CollectionComp collectionComp { get; private set; }
	}
		
	public class CollectionComp
	{
		// カードコレクション達成フラグ
		[JsonField]
		public bool collectionCompFlg { get; private set; }
		
		// カードコレクションセットID
		[JsonField]
		public long collectionSetId { get; private set; }
		
		// カードコレクション達成数
		[JsonField]
		public long collectionCompCount { get; private set; }
	}
	
	public class EnemyUserStatus
	{
		// ユーザID
		[JsonField]
		public long userId { get; private set; }
		
		// ユーザー名
		[JsonField]
		public string userName { get; private set; }
	}
}
