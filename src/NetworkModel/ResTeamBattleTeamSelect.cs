/*
 * Team selection response with no fields of its own beyond its API name.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	// プレイヤー団体戦での所属団体選択結果
	public class ResTeamBattleTeamSelect : BaseResponse
	{
		public static string ApiName = "teambattle/team/select";
	}
}
