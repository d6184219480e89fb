/*
 * Holds the master database connection that MasterBase reads from, and fills the master caches
 * ahead of use. LoadAsync loads one table on the calling thread and a fixed list of others on a
 * background worker. The worker checks an abort flag between tables. ClearCache raises that flag
 * and waits for the worker to exit. It then clears the master caches held by the logged-in
 * player's cards and items and by each listed master type, and starts loading again. LoadAsync
 * must have run before ClearCache, because ClearCache joins the stored thread.
 */
using System.Threading;
using Donuts;
using Donuts.Common;
using NetworkModel;

public static class MasterConnector {

	/// <summary>
	/// Shared by every MasterBase load, including the loads on the worker thread.
	/// </summary>
	public static SqliteDatabase Connection = new SqliteDatabase("mst.7th");

	static Thread loadThread;

	/// <summary>
	/// Written by ClearCache and read by the worker only between tables, so a table already being
	/// read still finishes.
	/// </summary>
	static bool loadAbortFlag;

	public static void LoadAsync () {
		
		// Loaded synchronously before the worker starts, so this table's cache is filled by the
		// time LoadAsync returns.
		MasterBase<ImagePartsDefMaster>.Load();

		loadAbortFlag = false;

		// Each Load fills that type's static cache. The check after each one stops the worker at
		// the next table boundary once ClearCache sets the flag.
		loadThread = new Thread(() => {
			MasterBase<CardMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<CardTypeMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<SkillMemberMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<SkillLeaderMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<CardLevelMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<CardMessageMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<LiveSkillMemberMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<LiveSkillLeaderMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<LegendMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<ScoutMapIconMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<ScoutMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<ScoutScenarioMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<VoiceDownloadMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<ScoutSettingMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<ScoutDropMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<ScoutAnimePictMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<ScoutAnimeLineMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
			MasterBase<UserLevelMaster>.Load();
			if (loadAbortFlag) {
				return;
			}
		});

		loadThread.Start();
	}

	public static void ClearCache()
	{
		loadAbortFlag = true;

		// The worker may be part-way through a table; let it finish and exit before the caches are
		// cleared, so it cannot store old rows afterwards.
		loadThread.Join();

		// Cards and items keep their own master caches, and these are cleared only while a player
		// is logged in.
		if (Player.Instance.IsLoggedIn)
		{
			UserCard[] userCardList = Player.Instance.UserCardList;
			userCardList.ForEach(c => c.ClearMasterCache());

			UserItem[] userItemList = Player.Instance.UserItemList;
			userItemList.ForEach(i => i.ClearMasterCache());
		}

		// This list covers more types than the worker preloads. Types outside the worker's list
		// are reloaded lazily on their next Load.
		MasterBase<ComboMaster>.ClearCache();
		MasterBase<ScoutDropMaster>.ClearCache();
		MasterBase<CharacterMailMaster>.ClearCache();
		MasterBase<CharacterMessageMaster>.ClearCache();
		MasterBase<EvolutionMaster>.ClearCache();
		MasterBase<CardTypeMaster>.ClearCache();
		MasterBase<RarityMaster>.ClearCache();
		MasterBase<UserLevelMaster>.ClearCache();
		MasterBase<StudioRankMaster>.ClearCache();
		MasterBase<ScoutMessageMaster>.ClearCache();
		MasterBase<LegendBossRewardMaster>.ClearCache();
		MasterBase<CollectionItemMaster>.ClearCache();
		MasterBase<CollectionRewardMaster>.ClearCache();
		MasterBase<ShopItemDetailMaster>.ClearCache();
		MasterBase<LoginBonusDetailMaster>.ClearCache();
		MasterBase<ItemMaster>.ClearCache();
		MasterBase<CardLevelMaster>.ClearCache();
		MasterBase<LegendBossMaster>.ClearCache();
		MasterBase<ScoutBossMaster>.ClearCache();
		MasterBase<SkillMemberMaster>.ClearCache();
		MasterBase<SkillLeaderMaster>.ClearCache();
		MasterBase<ConnectionShopMaster>.ClearCache();
		MasterBase<ScoutMaster>.ClearCache();
		MasterBase<ScoutAnimePictMaster>.ClearCache();
		MasterBase<ScoutAnimeLineMaster>.ClearCache();
		MasterBase<LegendScenarioMaster>.ClearCache();
		MasterBase<MemoryScenarioMaster>.ClearCache();
		MasterBase<CollectionSetMaster>.ClearCache();
		MasterBase<CardMessageMaster>.ClearCache();
		MasterBase<SoloMusicMaster>.ClearCache();
		MasterBase<ScoutSettingMaster>.ClearCache();
		MasterBase<GachaMaster>.ClearCache();
		MasterBase<LimitedScoutMaster>.ClearCache();
		MasterBase<LimitedScoutBossMaster>.ClearCache();
		MasterBase<LimitedScoutDropMaster>.ClearCache();
		MasterBase<LimitedScoutScenarioMaster>.ClearCache();
		MasterBase<LimitedScoutEpisodeMaster>.ClearCache();
		MasterBase<ScoutEpisodeMaster>.ClearCache();
		MasterBase<ScoutMapIconMaster>.ClearCache();
		MasterBase<EventContentsMaster>.ClearCache();
		MasterBase<ScoutScenarioMaster>.ClearCache();
		MasterBase<LegendBossPartyMaster>.ClearCache();
		MasterBase<ImagePartsDefMaster>.ClearCache();
		MasterBase<VoiceDownloadMaster>.ClearCache();
		MasterBase<ShopItemMaster>.ClearCache();
		MasterBase<IntimateEventMaster>.ClearCache();
		MasterBase<CardMaster>.ClearCache();
		MasterBase<CharacterVoiceMaster>.ClearCache();
		MasterBase<LiveRewardMaster>.ClearCache();
		MasterBase<LiveSkillLeaderMaster>.ClearCache();
		MasterBase<LiveSkillMemberMaster>.ClearCache();
		MasterBase<LegendMaster>.ClearCache();
		MasterBase<LiveChartMaster>.ClearCache();
		MasterBase<CharacterMaster>.ClearCache();
		MasterBase<SetItemMaster>.ClearCache();
		MasterBase<AcbNameMaster>.ClearCache();

		while (loadThread.IsAlive) {}
		// LoadAsync clears the abort flag and starts a fresh worker, so the preloaded tables are
		// read again from the database.
		LoadAsync();
	}
}
