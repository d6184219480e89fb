/*
 * Player type response with no fields of its own beyond its API name.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	/// <summary>
	/// プレイヤータイプ初期化処理結果情報
	/// </summary>
	public class ResTutorialPlayerType : BaseResponse
	{
		public static string ApiName = "tutorial/type";
	}
}
