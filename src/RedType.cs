/// <summary>
/// Five implicit values run from zero for OnlyFirst up to four for All.
/// </summary>
public enum RedType
{
    OnlyFirst,
    OnlyLast,
    ExceptFirst,
    ExceptLast,
    All,
}
