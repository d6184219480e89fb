/// <summary>
/// Explicit values run from one to nine, so zero matches no reward kind.
/// </summary>
public enum RewardType
{
    // === 本体側で扱っているタイプ ===
    Card = 1,
    Item = 2,
    Money = 3,
    FriendPoint = 4,
    Exp = 5,
    CollectItem = 6,
    ScenarioMemory = 7,
    EventPoint = 8,
    SeventhCoin = 9,
}
