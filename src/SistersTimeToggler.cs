/*
 * Base for effects that react when extra mode turns on or off.
 */
using UnityEngine;

public abstract class SistersTimeToggler : MonoBehaviour
{
	[SerializeField]
	protected SsSprite anime;

	public abstract void OnChange(bool isExtra);
}
