/// <summary>
/// None is zero, and the five event kinds take fixed values one to five.
/// </summary>
public enum OpenEventType
{
    None,
    PvP = 1,
    Raid = 2,
    Live = 3,
    PerforMatch = 4,
    EventWebview = 5,
}
