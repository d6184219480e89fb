/// <summary>
/// Carries a character master to the scene being loaded.
/// </summary>
public class LibraryCharacterLoadParameter : ISceneLoadParameter
{
	public LibraryCharacterLoadParameter(CharacterMaster master)
	{
		Master = master;
	}
	
	public CharacterMaster Master { get; private set; }
}
