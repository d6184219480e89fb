/// <summary>
/// Numbering starts at 1, so 0 matches no scenario type.
/// </summary>
[Generate(false)]
public enum ScoutScenarioType
{
    /// <summary> オープニング </summary>
    Opening = 1,
    /// <summary> 戦闘前 </summary>
    PreBattle = 2,
    /// <summary> 戦闘後 </summary>
    AfterBattle = 3,
}
