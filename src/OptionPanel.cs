/*
 * Base for the option tabs: each fills itself from a shared Option and writes back on Save.
 */
using UnityEngine;

public abstract class OptionPanel : MonoBehaviour {
	public abstract void Initialize(TaskQueue task, Option option);
	public abstract void Save();
}
