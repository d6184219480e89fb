/// <summary>
/// None is -1, so Scout is 0 and Adhoc is 8 by implicit counting.
/// </summary>
[Generate(false)]
public enum ScenarioKind
{
    None = -1,
    Scout,
    Legend,
    Memory,
    Intimate,
    Mail,
    Event,
    Extra1,
    Extra2,
    Adhoc,
}
