/*
 * Type change result response: the changed card's level, experience and stats, the units whose
 * card placement is returned, and the player's profile card id. Units come as an array of UnitCard
 * placements, so one change can report several units. All members are JsonField properties with
 * private setters.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	// タイプ変更結果
	public class ResTypeChangeResult : BaseResponse
	{
		public static string ApiName = "produce/change/result";
		
		// カード情報
		[JsonField]
		public UserCardForTypeChangeResult userCard { get; private set; }
		
		// ユニット情報
		[JsonField]
		public UserUnitForTypeChangeResult[] userUnitList { get; private set; }
		
		// ユーザステータス
		[JsonField]
		public UserStatusForTypeChangeResult userStatus { get; private set; }
	}
	
	/// <summary>
	/// The card after the type change; userCardId identifies the owned card, cardId the character.
	/// </summary>
	public class UserCardForTypeChangeResult
	{
		// カードID
		[JsonField]
		public long userCardId { get; private set; }
		
		// カードキャラID
		[JsonField]
		public long cardId { get; private set; }
		
		// カードレベル
		[JsonField]
		public long level { get; private set; }
		
		// カード経験値
		[JsonField]
		public long exp { get; private set; }
		
		// カードHP
		[JsonField]
		public long hp { get; private set; }
		
		// カード攻撃力
		[JsonField]
		public long atk { get; private set; }
	}
	
	/// <summary>
	/// Holds only the profile card id, which may point at the changed card.
	/// </summary>
	public class UserStatusForTypeChangeResult
	{
		// プロフィールカードID
		[JsonField]
		public long profileCardId { get; private set; }
	}
	
	/// <summary>
	/// One unit and its full card placement array, keyed by userUnitId.
	/// </summary>
	public class UserUnitForTypeChangeResult
	{
		// ユーザーユニットID
		[JsonField]
		public long userUnitId { get; private set; }
		
		// カード配置情報
		[JsonField]
		public UnitCard[] unitCardList { get; private set; }
	}
}
