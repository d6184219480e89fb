using UnityEngine;

public class Battler : MonoBehaviour
{
	public enum Type
	{
		Player,
		Enemy,
	}
}
