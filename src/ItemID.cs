/// <summary>
/// Item master ids, named by number.
/// </summary>
public enum ItemID
{
    _5 = 5,
}
