using System.Linq;

/// <summary>
/// ライブスコアランク達成報酬マスタ
/// </summary>
public class LiveRewardMaster : MasterBase<LiveRewardMaster> {
	/// <summary>
	/// [PK] 楽曲ID
	/// </summary>
	public int MusicId { get; private set; }
	/// <summary>
	/// [PK] 難易度
	/// </summary>
	public int Difficulty { get; private set; }
	/// <summary>
	/// [PK] 達成種別ID。 1 ... スコア基準、 2 ... コンボ基準、3 ...コンボ率基準
	/// </summary>
	public int AchieveType { get; private set; }
	/// <summary>
	/// [PK] 達成ランク。 1 ... スコアだとN/F/D、 2 ... スコアだとC/B/A/S、3 ...コンボ率基準
	/// </summary>
	public int Rank { get; private set; }
	/// <summary>
	/// 基準値。スコア値またはコンボ数。
	/// </summary>
	public int Border { get; private set; }
	/// <summary>
	/// 報酬の種類
	/// </summary>
	public int RewardType { get; private set; }
	/// <summary>
	/// 報酬数
	/// </summary>
	public int RewardNum { get; private set; }
	/// <summary>
	/// 削除フラグ
	/// </summary>
	public int DeleteFlg { get; private set; }
	/// <summary>
	/// PKによる取得
	/// </summary>
	public new static LiveRewardMaster GetByPK(params long[] values) {
		// Needs all four keys in the order music, difficulty, achieve type, rank; with fewer than
		// four the call throws IndexOutOfRangeException.
		return Load().FirstOrDefault(d => d.MusicId == values[0] && d.Difficulty == values[1] && d.AchieveType == values[2] && d.Rank == values[3]);
	}
}
