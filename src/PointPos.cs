/// <summary>
/// Indexes into the walkers' points: Spawn* into the spawn points, Delete* into the delete points
/// (Delete1 the right edge, Delete2 the left edge).
/// </summary>
public enum PointPos
{
    Spawn1 = 0,
    Spawn2 = 1,
    Delete1 = 0,
    Delete2 = 1,
}
