/*
 * Carries a battle result response, the battle mode and a background image file name to the next
 * scene; a null name falls back to the file name of Background.Audition.
 */
using NetworkModel;

public class BattleLoadParameter : ISceneLoadParameter
{
    public IResBattleResult response { get; private set; }
    public BattleManager.Type type { get; private set; }
    public string bgImageName { get; private set; }

    public BattleLoadParameter(IResBattleResult response, BattleManager.Type type, string bgImageName = null)
    {
        this.response = response;
        this.type = type;
        this.bgImageName = bgImageName ?? BackgroundExt.GetFileName(Background.Audition);
    }
}
