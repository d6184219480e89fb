/*
 * Receipt verification response returning the player's coin count inside a status object.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	/// <summary>
	/// レシート認証処理結果情報
	/// </summary>
	public class ResVerifyReceiptResult : BaseResponse
	{
		public static string ApiName = "payment/result";		
		/// <summary>
		/// プレイヤーステータス
		/// </summary>
		[JsonField]
		public UserStatusForVerifyReceiptResult userStatus { get; private set; }
	}
	
	/// <summary>
	/// Status wrapper holding only the coin count.
	/// </summary>
	public class UserStatusForVerifyReceiptResult
	{
		/// <summary>
		/// コイン
		/// </summary>
		[JsonField]
		public long coin { get; private set; }
	}
}
