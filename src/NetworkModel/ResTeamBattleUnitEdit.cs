/*
 * Response returning the edited team battle unit; TeamBattleUserUnit adds no members to
 * UserEventUnit.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	// プレイヤー団体戦におけるユニット編成結果
	public class ResTeamBattleUnitEdit : BaseResponse
	{
		public static string ApiName = "teambattle/unit/edit";
		
		// 編成されたユニット
		[JsonField]
		public TeamBattleUserUnit teamBattleUserUnit { get; private set; }
	}
	
	public class TeamBattleUserUnit :UserEventUnit
	{}
}
