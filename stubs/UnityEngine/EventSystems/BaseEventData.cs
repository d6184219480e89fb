// Stand-in for Unity's BaseEventData (UnityEngine.EventSystems): the base of the data an event handler receives.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}
}
