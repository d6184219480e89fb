/// <summary>
/// Sound effect IDs with explicit values, grouped by screen rather than by number, so the values
/// are neither sorted nor contiguous and members can be moved without changing them.
/// </summary>
[Generate(false)]
public enum SE
{
    ButtonTap = 1,

    ButtonCancel = 2,
    ShowItem = 3,

    Flick = 4,
    UseItem = 5,
    SelectCursor = 6,
    TitleBack = 7,
    /// <summary>
    /// LevelUp is 59, although it is listed among values one to seven and 75 to 76.
    /// </summary>
    LevelUp = 59,
    Up = 75,
    Down = 76,
    
    /// <summary>
    /// Battle sounds use the two ranges 36 to 42 and 92 to 94.
    /// </summary>
    BattleShowCombo = 36,
    BattleShowLeaderSkill = 37,
    BattleCountDown = 38,
    BattleWin = 39,
    BattleLose = 40,
    BattleAttack = 41,
    BattleDamage = 42,
    BattleShow = 92,
    BattleShowMemberSkill = 93,
    BattlePowerUp = 94,
    
    /// <summary>
    /// Scout sounds run from 45 to 58, with ScoutShowScenarioBoss at 66.
    /// </summary>
    ScoutNoise = 45,
    ScoutWalk = 46,
    ScoutShowActionIcon = 47,
    ScoutGetActionIcon = 48,
    ScoutSlotOK = 49,
    ScoutSlotNG = 50,
    ScoutClear = 51,
    ScoutGetMail = 52,
    ScoutGetMoney = 53,
    ScoutGetCard = 54,
    ScoutGetItem = 55,
    ScoutFever = 56,
    ScoutRecover = 57,
    ScoutShowRaidBoss = 58,
    ScoutShowScenarioBoss = 66,
    
    CaravanGachaTitle = 77,
    GachaDrumRoll = 78,
    CaravanGachaShow = 79,
    CaravanGachaShowRare = 80,
    AuditionGachaTitle = 81,
    AuditionGachaShow = 82,
    CollectItemGet = 95,
    CollectItemGuard = 96,
    CollectItemComplete = 98,
    /// <summary>
    /// Values 60 to 64 lie just above LevelUp's 59, despite their place in the list.
    /// </summary>
    SpecialLesson = 60,
    TypeChange = 61,
    ItemProduce = 62,
    ItemProduceGetSkill = 63,
    GroupLesson = 64,
    AreaSelectShowLegend=87,
    AreaSelectShowCity=88,
    LoginBonus=97,
}
