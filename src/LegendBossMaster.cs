/*
 * Boss members of a legend party, each with stats, two skill ids, a card type, and a slot given by
 * unit group and position.
 */
using System.Linq;

/// <summary>
/// レジェンド党BOSSマスタ
/// </summary>
public class LegendBossMaster : MasterBase<LegendBossMaster>
{

	public int LegendBossPartyId { get; private set; }

	public int BossId { get; private set; }

	public string BossName { get; private set; }

	public int Hp { get; private set; }

	public int Atk { get; private set; }

	public int CardTypeId { get; private set; }

	public int MemberSkillId { get; private set; }

	public int LeaderSkillId { get; private set; }

	public int UnitGroup { get; private set; }

	public int UnitPosition { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static LegendBossMaster GetByPK(params long[] values)
	{
		// Key is {partyId, bossId}; the second value is read only after the party id matches, and
		// null comes back when nothing matches.
		return LegendBossMaster.Load().FirstOrDefault(d => d.LegendBossPartyId == values[0] && d.BossId == values[1]);
	}
}
