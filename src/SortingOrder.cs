/// <summary>
/// Canvas sorting orders set from code; numbered from 0 (the story player's canvas sits above).
/// </summary>
public enum SortingOrder
{
    PopUpUnderAdv = 0,
}
