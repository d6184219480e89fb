/// <summary>
/// Drop types follow RewardType (Card = 1, CollectItem = 6); the item ids are the two recovery items
/// of the item master (1: the full one, 2: the small one).
/// </summary>
public static class ItemType
{
    public const int CARD = 1;
    public const int COLLECTION = 6;

    public enum ItemId
    {
        SmallLunchBox = 1,
        WeakCakesSet = 2,
    }
}
