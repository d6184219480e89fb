/*
 * Per-day entries of a login bonus: for a bonus day, the reward type, id and count to grant.
 */
using System.Linq;

/// <summary>
/// ログインボーナス詳細マスタ
/// </summary>
public class LoginBonusDetailMaster : MasterBase<LoginBonusDetailMaster>
{

	public int LoginBonusDetailId { get; private set; }

	public int LoginBonusId { get; private set; }

	public int BonusDay { get; private set; }

	public int RewardType { get; private set; }

	public int RewardId { get; private set; }

	public int RewardNum { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static LoginBonusDetailMaster GetByPK(params long[] values)
	{
		// Keyed by detail id alone; finding the entry for a given bonus day needs a filter on
		// LoginBonusId and BonusDay instead.
		return LoginBonusDetailMaster.Load().FirstOrDefault(d => d.LoginBonusDetailId == values[0]);
	}
}
