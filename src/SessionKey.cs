/// <summary>
/// Keys take implicit values from zero by position, so inserting a member shifts every later value.
/// </summary>
[Generate(false)]
public enum SessionKey
{
    LiveStageChart,
    LiveStageGuest,
    LiveStageUnit,
    ProduceLesson,
    GroupLessonBase,
    SpecialLessonBase,
    SpecialLessonPartner,
    ItemProduceItemSelect,
    ScoutCheckLast,
    ScoutCheckLastRaid,
    LegendBossScenarioFileName,
    UserBattleCollectItemId,
    RaidBossPartyName,
    RaidBossLastBattled,
    FirstWebviewDisplayed,
    InviteBannerPath,
    PvpSessionId,
    PvpRival,
    PvpUserEventStatus,
    PerforMatchCommonData,
    /// <summary>
    /// As the last member, PerforMatchRival has the value 20.
    /// </summary>
    PerforMatchRival,
}
