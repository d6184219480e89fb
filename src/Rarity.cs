/// <summary>
/// None is zero, and each S variant sits one above its base rank.
/// </summary>
public enum Rarity
{
    None = 0,
    Bronze = 1,
    BronzeS = 2,
    Silver = 3,
    SilverS = 4,
    Gold = 5,
    GoldS = 6,
    Platinum = 7,
    PlatinumS = 8,
}
