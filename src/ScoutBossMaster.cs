/*
 * Boss members of a scout party; each row can resolve its own card, and the party leader is the
 * row at unit group 1, position 1.
 */
using System.Linq;

/// <summary>
/// 斥候党BOSSマスタ
/// </summary>
public class ScoutBossMaster : MasterBase<ScoutBossMaster>
{

	public int ScoutBossPartyId { get; private set; }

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


	public static ScoutBossMaster GetByPK(params long[] values)
	{
		// Expects {partyId, bossId}; returns null when no row matches both.
		return ScoutBossMaster.Load().FirstOrDefault(d => d.ScoutBossPartyId == values[0] && d.BossId == values[1]);
	}

  /// <summary>
  /// Per-instance cache filled on the first successful lookup.
  /// </summary>
  CardMaster leaderCardMaster;
  public CardMaster LeaderCardMaster
  {
    get
    {
      if (leaderCardMaster == null)
      {
        // The card is looked up by BossId. A null result is not cached, so the lookup runs again
        // on the next read.
        leaderCardMaster = CardMaster.GetByPK(BossId);
      }
      return leaderCardMaster;
    }
  }

  //パーティの先頭になるメンバーを返す
  public static ScoutBossMaster GetLeader(long partyId)
  {
    // The leader is the row in the given party with UnitGroup 1 and UnitPosition 1.
    return Find(m => m.ScoutBossPartyId == partyId
                     && m.UnitGroup == 1
                     && m.UnitPosition == 1);
  }
}
