/// <summary>
/// Tells whether a sub-scene may be recorded in back history: ScoutCaravan, SeventhAudition,
/// MainScene and BattleResult give false, all others true.
/// </summary>
public static class SubSceneExtension
{
    public static bool CanBack(this SubScene scene)
    {
        switch (scene)
        {
            case SubScene.ScoutCaravan:
            case SubScene.SeventhAudition:
            case SubScene.MainScene:
            case SubScene.BattleResult:
                return false;
        }

        return true;
    }
}
