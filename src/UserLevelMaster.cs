/*
 * Player level rows holding the experience needed for each level, the running total, and the
 * friend limit at that level.
 */
using System.Linq;

/// <summary>
/// プレイヤーレベルマスタ
/// </summary>
public class UserLevelMaster : MasterBase<UserLevelMaster>
{

	public int Level { get; private set; }

	public int NecessaryExp { get; private set; }

	public int AccumulateExp { get; private set; }

	public int MaxFriendNum { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static UserLevelMaster GetByPK(params long[] values)
	{
		// values[0] is the level number; a level with no row returns null.
		return UserLevelMaster.Load().FirstOrDefault(d => d.Level == values[0]);
	}
}
