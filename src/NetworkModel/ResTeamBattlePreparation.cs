/*
 * Response models for team battle preparation, holding a battle id and the rival's status and
 * unit. The rival unit nests an array of per-card entries that inherit from
 * TeamBattleUnitCardBase. Every data member is a JsonField property with a private setter, so code
 * outside these classes can read the values but not assign them.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	// 団体戦出撃準備結果
	public class ResTeamBattlePreparation : BaseResponse
	{
		/// <summary>
		/// API name string paired with this response type; it is a public static field, not a
		/// constant.
		/// </summary>
		public static string ApiName = "teambattle/preparation";
		
		// バトル識別ID
		[JsonField]
		public long battleId { get; private set; }
		
		// 対戦相手ステータス
		[JsonField]
		public TeamBattleRivalStatus teamBattleRivalStatus { get; private set; }
		
		// 対戦相手ユニット
		[JsonField]
		public TeamBattleRivalUnit teamBattleRivalUnit { get; private set; }
	}
	
	/// <summary>
	/// Rival unit with its name and card array; the array may be empty or null, so check it before
	/// indexing.
	/// </summary>
	public class TeamBattleRivalUnit
	{
		// ユニット名
		[JsonField]
		public string unitName { get; private set; }
		
		// カード
		[JsonField]
		public TeamBattleRivalUnitCard[] teamBattleRivalUnitCardList { get; private set; }
	}
	
	/// <summary>
	/// Rival card adding card, face and pre-skill stat fields to the inherited base members.
	/// </summary>
	public class TeamBattleRivalUnitCard : TeamBattleUnitCardBase
	{
		// カードキャラID
		[JsonField]
		public long cardId { get; private set; }
		
		// フェイスID
		[JsonField]
		public long faceId { get; private set; }
		
		// スキルをかける前の攻撃力
		[JsonField]
		public long atk { get; private set; }
		
		// スキルをかける前の体力
		[JsonField]
		public long hp { get; private set; }
	}
	
	/// <summary>
	/// Rival player's identity, level and unit totals; team is held as a number, not a name.
	/// </summary>
	public class TeamBattleRivalStatus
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
		
		// 団体
		[JsonField]
		public long team { get; private set; }
		
		// スキルをかける前の攻撃力
		[JsonField]
		public long unitAtk { get; private set; }
		
		// スキルをかける前の体力
		[JsonField]
		public long unitHp { get; private set; }
	}
}
