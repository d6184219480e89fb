/// <summary>
/// スカウトの種類
/// </summary>
[Generate(false)]
public enum ScoutKind
{
    /// <summary> なし </summary>
    None,
    /// <summary> 通常 </summary>
    Normal,
    SingerScenario = 2,
    /// <summary> ミニイベント </summary>
    Event = 3,
    /// <summary> レジェンド </summary>
    Legend = 4,
    Singer = 5,
}
