/// <summary>
/// What a scene is handed when it is loaded; each scene casts it to its own parameter class.
/// </summary>
public interface ISceneLoadParameter
{
}
