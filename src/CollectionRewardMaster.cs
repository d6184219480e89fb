/*
 * Rewards granted when a collection set reaches a completion count, with helpers that turn
 * RewardId into an item or card image name.
 */
using System.Linq;

/// <summary>
/// 収集報酬マスタ
/// </summary>
public class CollectionRewardMaster : MasterBase<CollectionRewardMaster>
{

	public int CollectionRewardId { get; private set; }

	public int CollectionSetId { get; private set; }

	public int CompleteCount { get; private set; }

	public int RewardType { get; private set; }

	public int RewardId { get; private set; }

	public int RewardNum { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static CollectionRewardMaster GetByPK(params long[] values)
	{
		return CollectionRewardMaster.Load().FirstOrDefault(d => d.CollectionRewardId == values[0]);
	}

  /// <summary>
  /// Item images pad RewardId to four digits, so 7 gives item_0007.jpg.
  /// </summary>
  public string GetRewardItemFileName()
  {
      return "item_" + this.RewardId.ToString("D4") + ".jpg";
  }
  /// <summary>
  /// Card images pad to five digits instead, so 7 gives card_m_00007.jpg; the caller picks the
  /// helper that fits the reward.
  /// </summary>
  public string GetRewardCardFileName()
  {
      return "card_m_" + this.RewardId.ToString("D5") + ".jpg";
  }

}
