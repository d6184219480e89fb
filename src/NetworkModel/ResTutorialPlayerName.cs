/*
 * Player name response with no fields beyond its API name.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;


namespace NetworkModel
{
	// 主人公名決定処理結果情報
	public class ResTutorialPlayerName : BaseResponse
	{
		public static string ApiName = "tutorial/name";
	}
}
