/*
 * Carries the tab the raid top screen opens on and whether to drop a stored session value.
 */
using Donuts;

public class RaidLoadParameter : ISceneLoadParameter
{
    public TabLocation Location;
    public bool DeleteSession;

    public RaidLoadParameter(TabLocation location, bool deleteSession = true)
    {
        Location = location;
        DeleteSession = deleteSession;
    }
}
