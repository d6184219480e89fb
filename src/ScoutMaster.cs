/*
 * Scout stage rows that lazily resolve their area settings and their drop table, choosing normal
 * or raid drops by ScoutKind. GetRaid takes rows from a separate raid table and marks them Event,
 * which later makes DropMaster read raid drops. DropMaster also reads the player's user type from
 * the Player singleton.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

/// <summary>
/// 斥候マスタ
/// </summary>
public class ScoutMaster : MasterBase<ScoutMaster>
{

	public int ScoutId { get; private set; }

	public int CityId { get; private set; }

	public int AreaId { get; private set; }

	public string CityName { get; private set; }

	public string AreaName { get; private set; }

	public string ScoutName { get; private set; }

	public int StaminaCost { get; private set; }

	public int MinGetExp { get; private set; }

	public int MaxGetExp { get; private set; }

	public float ExpMagnification { get; private set; }

	public int MinGetMoney { get; private set; }

	public int MaxGetMoney { get; private set; }

	public float MoneyMagnification { get; private set; }

	public int PushCount { get; private set; }

	public int ScoutBossPartyId { get; private set; }

	public int PlayUserLevel { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static ScoutMaster GetByPK(params long[] values)
	{
		return ScoutMaster.Load().FirstOrDefault(d => d.ScoutId == values[0]);
	}

  ScoutSettingMaster settingMaster;
  public ScoutSettingMaster SettingMaster
  {
    get
    {
      if (settingMaster == null)
      {
        settingMaster = ScoutSettingMaster.GetByPK(CityId, AreaId);
        //エリアマスタが見つからない場合はエリア1の設定を使う
        if (settingMaster == null)
        {
          // If area 1 is also missing, the field stays null, so both lookups run again on the next
          // read.
          settingMaster = ScoutSettingMaster.GetByPK(CityId, 1);
        }
      }
      return settingMaster;
    }
  }

  ScoutDropMaster dropMaster;
  public ScoutDropMaster DropMaster
  {
    get
    {
      // The source is fixed at the first successful read, so ScoutKind must be set before then;
      // later changes to the kind or the player's user type are not picked up.
      if (dropMaster == null)
      {
        if (this.ScoutKind == ScoutKind.Event)
        {
          dropMaster = ScoutDropMaster.GetRaidDrop(ScoutId, Donuts.Common.SingletonBase<Player>.Instance.UserStatus.userTypeId);
        }
        else
        {
        dropMaster = ScoutDropMaster.GetByPK(ScoutId, Donuts.Common.SingletonBase<Player>.Instance.UserStatus.userTypeId);
        }
      }
      return dropMaster;
    }
  }

  /// <summary>
  /// Defaults to Normal; GetRaid switches the rows it returns to Event.
  /// </summary>
  ScoutKind scoutKind = ScoutKind.Normal;
  public ScoutKind ScoutKind
  {
    get { return scoutKind; }
    set { scoutKind = value; }
  }

  public string GetScenarioFileName(ScoutScenarioType scenarioType)
  {
    // Builds the path from the city, the area and the scenario type's integer value.
    return ScenarioKind.Scout.GetFilePath(this.CityId, this.AreaId, (int)scenarioType);
  }

  private static List<ScoutMaster> raidCache;
  
  public static  ScoutMaster  GetRaid(long scoutId)
  {
    if (raidCache == null)
    {
      raidCache = loadTable("m_raid_001_scout");
    }
    // First throws InvalidOperationException when the id is absent, unlike the FirstOrDefault
    // lookups elsewhere.
    var master = raidCache.First(d => d.ScoutId == scoutId);
    // The row is the cached list element itself, so the Event mark persists and every later
    // GetRaid for this id returns the same marked instance.
    master.ScoutKind = ScoutKind.Event;
    return master;
  }
}
