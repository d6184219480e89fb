/*
 * Holds one reward's type, id and count for a reward list; each entry starts unselected and not
 * picked up.
 */
#region


#endregion

public class RewardItemListData : IListData
{
    #region プロパティ

    public bool IsSelected { get; set; }

    public bool IsPickuped { get; set; }

    public RewardType RewardType { get; private set; }

    public int RewardId { get; private set; }

    public int RewardCount { get; private set; }

    #endregion プロパティ

    public RewardItemListData(RewardType rewardType, long rewardId, long rewardCount)
    {
        this.IsSelected = false;
        this.IsPickuped = false;
        this.RewardType = rewardType;
        // The constructor takes long arguments but stores them in int properties.
        this.RewardId = (int)rewardId;
        this.RewardCount = (int)rewardCount;
    }
}
