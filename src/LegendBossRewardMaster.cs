/*
 * Rewards tied to a legend boss party, each a reward type, id and count.
 */
using System.Linq;

/// <summary>
/// レジェンド党報酬マスタ
/// </summary>
public class LegendBossRewardMaster : MasterBase<LegendBossRewardMaster>
{

	public int LegendBossRewardId { get; private set; }

	public int LegendBossPartyId { get; private set; }

	public int RewardType { get; private set; }

	public int RewardId { get; private set; }

	public int RewardNum { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static LegendBossRewardMaster GetByPK(params long[] values)
	{
		// Looks up by reward id rather than party id, and returns null when the id is absent.
		return LegendBossRewardMaster.Load().FirstOrDefault(d => d.LegendBossRewardId == values[0]);
	}
}
