/*
 * Carries the raid battle id that the raid detail screen requests details for.
 */
using Donuts;

public class RaidDetailLoadParameter : ISceneLoadParameter
{
    public long RaidBattleId { get; private set; }

    public RaidDetailLoadParameter(long id)
    {
        RaidBattleId = id;
    }
}
