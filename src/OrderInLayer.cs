/// <summary>
/// Integer layer orders grouped by screen area, where derived members sit at fixed offsets above
/// their group's base value.
/// </summary>
public enum OrderInLayer
{
    Default = 0,
    ScoutCheck = 250,
    BackCanvas = 500,
    /// <summary>
    /// Resolves to 520, still below MapAreaListBg at 600.
    /// </summary>
    OverBackCanvas = BackCanvas + 20,
    MapAreaListBg = 600,
    ScoutFadeFilter = 750,
    ScoutEvents = 760,
    Carousel = 1000,
    CommandButton = 1250,
    Adv = 1500,
    AdvAnimation = Adv + 10,
    AdvText = Adv + 20,
    AdvFrontCanvas = Adv + 30,
    /// <summary>
    /// Derived battle members span 1580 to 1690, just under ItemProduceFrame at 1700.
    /// </summary>
    BattleBase = 1570,
    BattleUi = BattleBase + 10,
    BattleCharacter = BattleBase + 30,
    BattleOverChara = BattleBase + 60,
    BattleOverlay = BattleBase + 120,
    ItemProduceFrame = 1700,
    ItemProduceGauge = ItemProduceFrame + 10,
    ItemProduceMark = ItemProduceFrame + 20,
    ItemProduceFront = ItemProduceFrame + 30,
    /// <summary>
    /// PerforMatch0 through PerforMatch10 run from 1800 to 1900, below PopupBG at 1950.
    /// </summary>
    PerforMatch0 = 1800,
    PerforMatch1 = PerforMatch0 + 10,
    PerforMatch2 = PerforMatch0 + 20,
    PerforMatch3 = PerforMatch0 + 30,
    PerforMatch4 = PerforMatch0 + 40,
    PerforMatch5 = PerforMatch0 + 50,
    PerforMatch6 = PerforMatch0 + 60,
    PerforMatch7 = PerforMatch0 + 70,
    PerforMatch8 = PerforMatch0 + 80,
    PerforMatch9 = PerforMatch0 + 90,
    PerforMatch10 = PerforMatch0 + 100,
    PopupBG = 1950,
    Popup = 2000,
    /// <summary>
    /// Resolves to 3000, which is higher than every entry except FrontCanvas.
    /// </summary>
    PopupAnimation = Popup + 1000,
    FrontCanvas = 32700,
}
