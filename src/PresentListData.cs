/// <summary>
/// プレゼントリストデータ
/// </summary>
public class PresentListData : IListData
{
    #region constructor

    public PresentListData(NetworkModel.UserPresent present)
    {
        this.IsSelected = false;
        this.IsPickuped = false;
        this.UserPresentId = present.userPresentId;
        this.PresentType = present.presentType;
		// PresentId is copied only for Card and Item rewards; other types keep the default of 0.
		if (this.PresentType == (long)RewardType.Card || this.PresentType == (long)RewardType.Item)
		{
			this.PresentId = present.presentId;
		}

		this.PresentNumer = present.presentNum;
        this.PresentInfo = present.message;
    }

	#endregion

    #region public members

    public bool IsSelected { get; set; }

    public bool IsPickuped { get; set; }

    public long UserPresentId { get; private set; }

    public long PresentType { get; private set; }

    /// <summary>
    /// Stays 0 for reward types other than Card and Item.
    /// </summary>
    public long PresentId { get; private set; }

    public long PresentNumer { get; private set; }

    public string PresentInfo { get; private set; }

    #endregion
}
