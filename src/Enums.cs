/*
 * Declares the shared enumerations for achievements, backgrounds, music, cards, sorting combos,
 * items, fevers, help pages and match results. Several members carry Map attributes that pair them
 * with a string, and some members have fixed numbers that other code stores, sends or casts.
 */
using System;
using Donuts;
using Donuts.Battle;
using Donuts.Card;
using Donuts.Character;
using Donuts.Common;
using Donuts.Home;
using Donuts.Live;
using Donuts.Masters;
using Donuts.Network;
using Donuts.Present.Network;
using Donuts.Result;
using Donuts.Scout;
using Donuts.SendMail.Network;
using Donuts.Tutorial.Network;
using Donuts.User.Network;
using NetworkModel;
using UnityEngine;
using UnityEngine.Serialization;

public enum AchieveRank
{
    none,
    c,
    b,
    a,
    s
}
public enum AchieveType
{
    score,
    combo,
    clear,
}
/// <summary>
/// Each named background is paired through Map with a resource path; None is paired with an empty
/// string and the attribute's second argument set to true, as are BgmID.None and MatchResult.None.
/// </summary>
public enum Background
{
    [Map("subscene/bg01")]
    SubScene,
    [Map("subscene/bg086")]
    WhiteOneStripeBlue,
    [Map("subscene/bg02")]
    Office,
    [Map("subscene/bg32")]
    WhiteOnly,
    [Map("scenario/oot_04")]
    Audition,
    [Map("scenario/oot_06")]
    Lesson,
    [Map("scenario/oot_02")]
    Stage,
    [Map("scenario/os_ca_02")]
    SeventhStreet,

    [Map("", true)]
    None,
}
public enum BgmID
{
    [Map("", true)]
    None,
    Title,
    MyPage,
    UserBattle,
    PvP,
    PvPRareBoss,
    PerforMatch,
    PerforMatchBattle,
    Credit,
}

/// <summary>
/// Numbering starts at 1, so HpUp is 1, AtkUp 2 and HpAndAtkUp 3; no member has the value 0, which
/// is the default of an unset field.
/// </summary>
public enum CardComboEffect
{
    HpUp = 1,
    AtkUp,
    HpAndAtkUp
}

public enum CardMessageIndex
{
    Default,
    WebViewDefault,
    SpecialLesson,
    ItemProduce,
    SkillGet,
    TypeChange,
    Battle,
}
/// <summary>
/// Vocalist starts at 1, and the first five members line up with LiveCardType vocal to dancer (1 to
/// 5); NoType is 11, not the 0 that LiveCardType.notype uses.
/// </summary>
public enum CardType
{
    Vocalist = 1,
    VarietyIdol,
    Model,
    Player,
    Dancer,
    GodVoice,
    Comedienne,
    Actress,
    StarPlayer,
    Trickster,
    NoType,
}

/// <summary>
/// Values run 10, 11 and 12 in declaration order.
/// </summary>
public enum CharacterVoiceType
{
    LiveStageResultS = 10,
    LiveStageResult,
    LiveStageStart
}
/// <summary>
/// WebViewAnalyzer stores these values as integers under the song-select category save key: 1 for
/// Normal and 3 for Event.
/// </summary>
public enum ChartCategory
{
    Normal = 1,
    Event = 3,
}
/// <summary>
/// Each member after dummy is a distinct bit (1, 2, 4, 8, 16), so several can be combined with
/// bitwise OR into one value.
/// </summary>
public enum ChartType
{
    dummy,
    vocal,
    variety,
    model = 4,
    player = 8,
    dancer = 16
}
public enum CityType
{
    Clear,
    ClearStar,
    New,
    NewWithAnime,
    Next,
    SpecialEvent,
    Disabled,
    Abled,
}
/// <summary>
/// As a Flags enum, categories combine by OR and are tested by AND; AllCardFilter is such a
/// combination of the three card filters.
/// </summary>
[Flags]
public enum ComboCategory
{
    Top = 1, //1
    Order = 2, //2
    NormalFilter = 4, //4
    SpecialLessonFilter = 8, //8
    ItemProduceFilter = 16, //16
    LibraryFilter = 32, //32
    Rarity = 64, //64
    UpperRarity = 128, //128
    Type = 256, //256
    Name = 512, //512
    AllCardFilter = NormalFilter | SpecialLessonFilter | ItemProduceFilter, //28
}
/// <summary>
/// Most members are even numbers stepping by two from 394 to 474; PlatinumS and Platinum use 15 and
/// 16 instead.
/// </summary>
public enum ComboType
{
    GetDateDesc = 394,
    RarityDesc = 396,
    RarityAsc = 398,
    NameAsc = 400,
    NameDesc = 402,
    AtkDesc = 404,  //トップ以外
    AtkAsc = 406, //トップ以外
    HpDesc = 408, //トップ以外
    HpAsc = 410, //トップ以外
    LvDesc = 412, //トップ以外
    LvAsc = 414, //トップ以外
    CpDesc = 416, //トップ以外
    CpAsc = 418, //トップ以外
    All = 420,
    PlatinumS = 15,
    Platinum = 16,
    GoldS = 422,
    Gold = 424,
    SilverS = 426,
    Silver = 428,
    BronzeS = 430,
    Bronze = 432,
    Duplicate = 434,
    Vocalist = 436,
    VarietyIdol = 438,
    Model = 440,
    Player = 442,
    Dancer = 444,
    GodVoice = 446,
    Comedienne = 448,
    Actress = 450,
    StarPlayer = 452,
    Trickster = 454,
    あ = 456,
    か = 458,
    さ = 460,
    た = 462,
    な = 464,
    は = 466,
    ま = 468,
    や = 470,
    ら = 472,
    わ = 474,
}
public enum CueSheet
{
    SE,
    Title,
    LiveSE,
    general
}
public enum Difficulty
{
    none,
    easy,
    normal,
    hard
}
public enum DropType
{
    None,
    Card,
    Item,
}
public enum FeverIconType
{
    Exp = 1,
    Money,
    StaminaRecovery,
    CharismaRecovery,
    FeverTimeRecovery,
    FriendPoint,
    Item,
}
/// <summary>
/// None is -1, which leaves Miss at 0, MiniFever at 1 and Fever at 2.
/// </summary>
public enum FeverType
{
    None = -1,
    Miss,
    MiniFever,
    Fever,
}
public enum FriendListType
{
    FriendTop,
    RequestSituation,
    Notice,
    Search,
    OtherPlayer,
}
/// <summary>
/// OpenHelp sends the integer value of these members as the viewHint parameter, so Calibration goes
/// out as 4.
/// </summary>
public enum HelpID
{
    None,
    Stamina,
    Charisma,
    Ticket,
    Calibration,
}
public enum ItemCategory
{
    None = 0,

    /// <summary>楽曲で使うやつ</summary>
    Recovery,

    /// <summary>グループレッスンで使うやつ</summary>
    ProduceItem,

    /// <summary>生産しかできないもの(素材とか、レッスンでは使わないけど)</summary>
    Other,

    /// <summary>ガチャチケなど</summary>
    Ticket,

    /// <summary>イベントで使うやつ</summary>
    EventItem,
}
/// <summary>
/// Several members reuse the values of Stamina (1) or Charisma (2), so a value alone cannot tell
/// CorrectGuard, VocalistPotentialUp, CanGacha and Microphone apart; only their Map strings differ.
/// Members after an alias continue from it, so ModelPotentialUp is 3 and Holollium is 2.
/// </summary>
public enum ItemEffectType
{
    None,
    [Map("stamina")]
    Stamina,
    [Map("charisma")]
    Charisma,


    [Map("correctGuard")]
    CorrectGuard = Stamina,

    [Map("vocalistPotentialUp")]
    VocalistPotentialUp = Stamina,
    [Map("varietyIdolPotentialUp")]
    VarietyIdolPotentialUp = Charisma,
    [Map("modelPotentialUp")]
    ModelPotentialUp,
    [Map("playerPotentialUp")]
    PlayerPotentialUp,
    [Map("dancerPotentialUp")]
    DancerPotentialUp,

    [Map("gachaTicket")]
    CanGacha = Stamina,
    [Map("cardExtend")]
    CardExtend = Charisma,

    [Map("pvpItem01")]
    Microphone = Stamina,
    [Map("pvpItem02")]
    Holollium,
    [Map("pvpItem03")]
    Speaker,
    [Map("pvpItem04")]
    SpyConey,
    [Map("pvpItem05")]
    EpCharge,
}
public enum LiveType
{
    Calibration,
    Test,
    Normal,
    Pvp,
}
public enum MatchResult
{
    [Map("", true)]
    None,
    Win,
    Lose,
    Draw,
}
