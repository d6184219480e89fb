using System;
using Donuts.Network;

/// <summary>
/// バトル前遷移のロードパラメータ
/// </summary>
public class PreBossBattleLoadParameter :ISceneLoadParameter{
	/// <summary>
	/// スカウトボスか
	/// </summary>
	public long ScoutId { get; private set; }
	/// <summary>
	/// スカウトの種類
	/// </summary>
	public long ScoutKind { get; private set; }
	/// <summary>
	/// レジェンドボスか
	/// </summary>
	public long LegendId { get; private set; }
	/// <summary>
	/// レイドボスか
	/// </summary>
	public long RaidBattleId { get; private set; }
	/// <summary>
	/// 使用するアイテムか(レイド限定)
	/// </summary>
	public bool UseItem { get; set; }

	/// <summary>
	/// 戦闘の種類
	/// </summary>
	public BattleManager.Type Type { get; private set; }
	/// <summary>
	/// Set by whichever Set*Param was called last; that call also fixes Type.
	/// </summary>
	System.Func<IParamElement[]> paramGetter;

	public Request<T> MakeRequest<T>(Action onError = null) where T : BaseResponse {
		var req = ApiClient.Instance.MakeRequest<T>(paramGetter());
		if (onError != null) {
			req.OnError += _ => onError();
		}
		return req;
	}

	/// <summary>
	/// スカウトのパラメータをセットする
	/// </summary>
	/// <param name="scoutId">Scout identifier.</param>
	/// <param name="scoutKind">Scout kind.</param>
	public void SetScoutBossParam(long scoutId, long scoutKind) {
		Type = BattleManager.Type.Scenario;
		ScoutId = scoutId;
		ScoutKind = scoutKind;
		paramGetter = () => {
			return new[]{
				new StringParam<long>("scoutId", scoutId),
				new StringParam<long>("scoutKind", scoutKind),
			};
		};
	}
	/// <summary>
	/// レジェンドのパラメータをセットする
	/// </summary>
	/// <param name="legendId">Legend identifier.</param>
	public void SetLegendBossParam(long legendId){
		Type = BattleManager.Type.Legend;
		LegendId = legendId;
		paramGetter = () => {
			return new[]{
				new StringParam<long>("legendId", legendId)
			};
		};
	}

	/// <summary>
	/// レイドのパラメータをセットする
	/// </summary>
	/// <param name="raidBattleId">Raid battle identifier.</param>
	public void SetRaidBossParam(long raidBattleId){
		Type = BattleManager.Type.Raid;
		RaidBattleId = raidBattleId;
		// UseItem is read when the getter runs, not when SetRaidBossParam is called, so it can
		// still be changed afterwards.
		paramGetter = () => {
			return new[]{
				new StringParam<long>("raidBattleId", raidBattleId),
				new StringParam<long>("raidBattleItemUse", UseItem ? 1 : 0)
			};
		};
	}
}
