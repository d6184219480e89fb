/*
 * Live result response: per-card rewards, gained exp, money and friend points, new cards,
 * refreshed cards, event point progress and a status subset. Every field is mapped from JSON with
 * a private setter except CardReward.Icon, which has a public setter and no JsonField, so callers
 * attach it themselves. UserCard.UpdateFromLiveStage reads a CardReward and copies its
 * intimatePoint, newAtkPoint and newHpPoint into the card.
 */
using Donuts.Network;
using Donuts.Datas;

namespace NetworkModel
{
	public class ResLiveStageResult : BaseResponse
	{
		public static string ApiName =  "live/result";

		[JsonField]
		public CardReward[] cardRewardList { get; private set; }
		[JsonField]
		public long getFriendPoint { get; private set; }
		[JsonField]
		public long getExp { get; private set; }
		[JsonField]
		public bool levelUpFlg { get; private set; }
		[JsonField]
		public long getMoney { get; private set; }
		[JsonField]
		public GetCard[] getCardList { get; private set; }
		[JsonField]
		public UserCard[] userCardList { get; private set; }
		[JsonField]
		public EventPointInfo eventPointInfo { get; private set; }
		[JsonField]
		public UserStatusForLiveStageResult userStatus { get; private set; }
	}

  /// <summary>
  /// Pairs each amount gained in this play with the running total, alongside the player's ranking
  /// and the reward lists.
  /// </summary>
  public class EventPointInfo {
    [JsonField]
    public long getUserEventItem { get; private set; }
    [JsonField]
    public long userEventItem { get; private set; }
    [JsonField]
    public long getUserEventPoint { get; private set; }
    [JsonField]
    public long userEventPoint { get; private set; }
    [JsonField]
    public long userEventRanking { get; private set; }
    [JsonField]
    public RewardEventRanking[] rewardEventRankingList { get; private set; }
    [JsonField]
    public RewardEventAchieve[] rewardEventAchieveList { get; private set; }
  }

  /// <summary>
  /// Same shape as RewardEventRanking, but carried in the achievement reward list.
  /// </summary>
  public class RewardEventAchieve {
    [JsonField]
    public long border { get; private set; }
    [JsonField]
    public long rewardType { get; private set; }
    [JsonField]
    public long rewardId { get; private set; }
    [JsonField]
    public long rewardNum { get; private set; }
  }

  /// <summary>
  /// Same fields as RewardEventAchieve, but listed under the ranking rewards.
  /// </summary>
  public class RewardEventRanking {
    [JsonField]
    public long border { get; private set; }
    [JsonField]
    public long rewardType { get; private set; }
    [JsonField]
    public long rewardId { get; private set; }
    [JsonField]
    public long rewardNum { get; private set; }
  }

  /// <summary>
  /// Each entry is matched to a card by userCardId. intimatePoint, newAtkPoint and newHpPoint are
  /// the values that UserCard.UpdateFromLiveStage copies.
  /// </summary>
  public class CardReward
	{
		[JsonField]
		public long userCardId { get; private set; }
		[JsonField]
		public long cardId { get; private set; }
		[JsonField]
		public long intimatePoint { get; private set; }
		[JsonField]
		public long getIntimatePoint { get; private set; }
		[JsonField]
		public long maxIntimateRewardGet { get; private set; }
		[JsonField]
		public long maxIntimateScenario { get; private set; }
		[JsonField]
		public long maxIntimatePoint { get; private set; }
		[JsonField]
		public long maxIntimateRewardKind { get; private set; }
		[JsonField]
		public long rewardNum { get; private set; }
		[JsonField]
		public long newAtkPoint { get; private set; }
		[JsonField]
		public long newHpPoint { get; private set; }

		/// <summary>
		/// Not read from JSON. Any code can set it, to link the reward to a member for display.
		/// </summary>
		public UnitMember Icon { get; set; }
	}

	/// <summary>
	/// Holds only the status fields this response returns, not a full UserStatus.
	/// </summary>
	public class UserStatusForLiveStageResult
	{
		[JsonField]
		public long level { get; private set; }
		[JsonField]
		public long exp { get; private set; }
		[JsonField]
		public long stamina { get; private set; }
		[JsonField]
		public long charisma { get; private set; }
		[JsonField]
		public long money { get; private set; }
		[JsonField]
		public long friendPoint { get; private set; }
		[JsonField]
		public long cardNum { get; private set; }
		[JsonField]
		public long maxFriendNum { get; private set; }
		[JsonField]
		public long staminaRecoveryTime { get; private set; }
		[JsonField]
		public long charismaRecoveryTime { get; private set; }
	}
}
