// Stand-in for Unity's UnityEngine.SceneManagement: the code only imports the namespace, and its own global
// SceneManager and Scene types must stay the ones it finds, so only this enum is declared here.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}
}
