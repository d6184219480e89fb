/*
 * Item use response returning the item's updated UserItem and the player's stamina and charisma
 * values with their recovery times.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	// アイテム使用結果情報
	public class ResUseItem : BaseResponse
	{
		public static string ApiName = "item/result";
		
		// プレイヤーステータス情報
		[JsonField]
		public UserStatusForUseItem userStatus { get; private set; }
		
		// ユーザーアイテム情報
		[JsonField]
		public UserItem userItem { get; private set; }
	}
	
	/// <summary>
	/// Stamina and charisma values with their recovery times, all held as long.
	/// </summary>
	public class UserStatusForUseItem
	{
		// スタミナ
		[JsonField]
		public long stamina { get; private set; }
		
		// 魅力
		[JsonField]
		public long charisma { get; private set; }
		
		// スタミナ回復時間
		[JsonField]
		public long staminaRecoveryTime { get; private set; }
		
		// 魅力回復時間
		[JsonField]
		public long charismaRecoveryTime { get; private set; }
	}
}
