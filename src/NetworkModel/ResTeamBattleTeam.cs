/*
 * Response listing the teams open for team battle, each with its rank, a numeric
 * participation-limit status and a flag marking the player's own team.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
	public class ResTeamBattleTeam : BaseResponse
	{
		public static string ApiName = "teambattle/team/list";		
		// 団体戦に参加する団体
		[JsonField]
		public TeamBattleEntryTeam[] teamBattleEntryTeamList { get; private set; }
	}
	
	/// <summary>
	/// One team entry; team identifies the team by number.
	/// </summary>
	public class TeamBattleEntryTeam
	{
		// 選択可能な団体
		[JsonField]
		public long team { get; private set; }
		
		// 順位
		[JsonField]
		public long rank { get; private set; }
		
		// 参加制限状態
		[JsonField]
		public long limitedStatus { get; private set; }
		
		// 自団体の場合は true
		[JsonField]
		public bool isEntry { get; private set; }
	}
}
