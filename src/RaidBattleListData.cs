/*
 * Row data for the raid battle lists, built either from an ongoing battle or from a finished one.
 * Both constructors copy the boss, user and start details, and BattleType records which source was
 * used.
 */
using Donuts;
using NetworkModel;

public class RaidBattleListData : IListData
{
	public bool IsSelected { get; set; }
	public bool IsPickuped { get; set;	}

	/// <summary>
	/// RaidBattleNode uses these values as list indexes, so the order matters: Battle is 0 and End
	/// is 1.
	/// </summary>
	public enum Type
	{
		Battle,  // バトル一覧
		End,   // 終了一覧
	}
	public Type BattleType { get; private set; }
	public long RaidBattleId { get; private set; }

	public enum Status
	{
		/// <summary>
		/// Starts at 1 because the End constructor casts the server's resultStatus directly, so 1
		/// is none, 2 is win and 3 is lose.
		/// </summary>
		None = 1,
		Win,
		Lose,
	}

	public Status ResultStatus { get; private set; }

	// NetworkBattleForRaidBattleTop
	public string LimitTime { get; private set; }
	public long BossLeaderId { get; private set; }
	public string BossName { get; private set; }
	public long Level { get; private set; }
	public long MaxHp { get; private set; }
	public long Hp { get; private set; }
	public string UserName { get; private set; }
	public string StartDate { get; private set; }

	public RaidBattleListData(BattleForRaidBattleTop battle)
	{
		BattleType = RaidBattleListData.Type.Battle;
		RaidBattleId = battle.raidBattleId;
		ResultStatus = Status.None;

		LimitTime = battle.raidBoss.limitTime;
		BossLeaderId = battle.raidBoss.bossLeaderId;
		BossName = battle.raidBoss.bossName;
		Level = battle.raidBoss.level;
		MaxHp = battle.raidBoss.maxHp;
		Hp = battle.raidBoss.hp;
		UserName = battle.userName;
		StartDate = battle.startDate;
	}

	public RaidBattleListData(End end)
	{
		BattleType = Type.End;
		RaidBattleId = end.raidBattleId;
		ResultStatus = (Status)end.resultStatus;

		// A finished battle has no time limit, so this field is left empty.
		LimitTime = string.Empty;
		BossLeaderId = end.raidBoss.bossLeaderId;
		BossName = end.raidBoss.bossName;
		Level = end.raidBoss.level;
		MaxHp = end.raidBoss.maxHp;
		Hp = end.raidBoss.hp;
		UserName = end.userName;
		StartDate = end.startDate;
	}
}
