/// <summary>
/// The value is the server's tutorialId and the number in the step's script names
/// (tutorial_{kind:000}_{n:00}.txt); the steps are numbered from 1 in the order they are played.
/// </summary>
public enum TutorialKind
{
    PrologueADV = 1,
    SelectTypeADV,
    SelectType,
    SelectMap,
    BattlePre,
    BattlePre2,
    ScoutStart,
    ScoutCardDrop1,
    ScoutCorrectItem,
    ScoutSpotClear1,
    ScoutCheckFirst,
    ScoutActionIcon,
    ScoutLevelUp,
    StatusAllocationPre,
    StatusAllocation,
    ScoutFinishStatusAllocation,
    ScoutCardDrop2,
    ScoutSpotClear2,
    LiveSongSelect,
    LiveGuestSelect,
    LiveUnitSelect,
    LivePlay,
    Gacha,
    GachaResult,
    LiveResult,
}
