/*
 * Leader skill rows with effect, parameter, target, range, limit and turn lag values, plus the
 * battle image name for the skill.
 */
using System.Linq;

/// <summary>
/// リーダスキルマスタ
/// </summary>
public class SkillLeaderMaster : MasterBase<SkillLeaderMaster>
{

	public int LeaderSkillId { get; private set; }

	public string SkillName { get; private set; }

	public string Description { get; private set; }

	public int Effect { get; private set; }

	public int EffectParam { get; private set; }

	public int EffectTarget { get; private set; }

	public int EffectRange { get; private set; }

	public int EffectLimit { get; private set; }

	public int TurnLag { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static SkillLeaderMaster GetByPK(params long[] values)
	{
		// Finds by LeaderSkillId and returns null when no row matches.
		return SkillLeaderMaster.Load().FirstOrDefault(d => d.LeaderSkillId == values[0]);
	}

  public string GetImageFileName()
  {
      // The {0:D4} format pads to four digits, so skill 3 gives battle_leaderskill_0003.png.
      return string.Format("battle_leaderskill_{0:D4}.png", LeaderSkillId);
  }
}
