/// <summary>
/// Indexes into the point-up rate sprites, in the order of the names.
/// </summary>
public enum PointUpRateType
{
    Event = 0,
    Item = 1,
    Item_Event = 2,
}
