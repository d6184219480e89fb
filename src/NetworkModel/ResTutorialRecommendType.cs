/*
 * Response carrying one recommended player type id, held as a long, under the tutorial recommend
 * API name.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	/// <summary>
	/// プレイヤータイプおすすめ列挙処理結果情報
	/// </summary>
	public class ResTutorialRecommendType : BaseResponse
	{
		public static string ApiName = "tutorial/recommend";
		/// <summary>
		/// おすすめプレイヤータイプID
		/// </summary>
		[JsonField]
		public long userTypeId { get; private set; }
	}
}
