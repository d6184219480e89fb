/// <summary>
/// Titleシーンのロードパラメータ
/// </summary>
public class TitleLoadParameter : ISceneLoadParameter
{
	/// <summary>
	/// Carries whether the title screen's fade-in should run with zero duration.
	/// </summary>
	public TitleLoadParameter(bool isSkipFade)
    {
        this.IsSkipFade = isSkipFade;
    }

    public bool IsSkipFade { get; private set; }

}
