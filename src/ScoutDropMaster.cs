/*
 * Scout drop tables keyed by scout and user type, read either from the normal master or from a
 * raid table held in a static cache.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 斥候ドロップマスタ
/// </summary>
public class ScoutDropMaster : MasterBase<ScoutDropMaster>
{

	public int ScoutId { get; private set; }

	public int UserTypeId { get; private set; }

	public int Drop_1Type { get; private set; }

	public int Drop_1Id { get; private set; }

	public int Drop_2Type { get; private set; }

	public int Drop_2Id { get; private set; }

	public int Drop_3Type { get; private set; }

	public int Drop_3Id { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }

  /// <summary>
  /// Loaded on the first GetRaidDrop call, shared by all callers and never cleared here.
  /// </summary>
  private static List<ScoutDropMaster> raidCache;

  /// <summary>
  /// Expects {scoutId, userTypeId}; returns null when no row matches the pair.
  /// </summary>
  public static ScoutDropMaster GetByPK(params long[] values)
  {
    return ScoutDropMaster.Load()
      .FirstOrDefault(d => d.ScoutId == values[0] && d.UserTypeId == values[1]);
  }

  public static ScoutDropMaster GetRaidDrop(long scoutId, long userTypeId)
  {
    if (raidCache == null)
    {
      // The table name is fixed, so every raid lookup reads the same table.
      raidCache = loadTable("m_raid_001_scout_drop");
    }    return raidCache
      .FirstOrDefault(d => d.ScoutId == scoutId &&  d.UserTypeId == userTypeId);
  }
}
