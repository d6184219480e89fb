/*
 * Member skill rows with effect, parameter, target, range and limit values, alongside trigger
 * turn, trigger action and action parameter fields and a turn lag.
 */
using System.Linq;

/// <summary>
/// メンバースキルマスタ
/// </summary>
public class SkillMemberMaster : MasterBase<SkillMemberMaster>
{

	public int MemberSkillId { get; private set; }

	public string SkillName { get; private set; }

	public string Description { get; private set; }

	public int Effect { get; private set; }

	public int EffectParam { get; private set; }

	public int EffectTarget { get; private set; }

	public int EffectRange { get; private set; }

	public int EffectLimit { get; private set; }

	public int TriggerTurn { get; private set; }

	public int TriggerAction { get; private set; }

	public int TriggerActionParam { get; private set; }

	public int TurnLag { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static SkillMemberMaster GetByPK(params long[] values)
	{
		// Finds by MemberSkillId only; the trigger fields play no part in the lookup, and a miss
		// returns null.
		return SkillMemberMaster.Load().FirstOrDefault(d => d.MemberSkillId == values[0]);
	}
}
