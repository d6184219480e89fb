/*
 * Base for per-scene tutorial helpers. Awake installs the hooks through SetAction only while a
 * tutorial runs, and otherwise every hook stays a no-op.
 */
using UnityEngine;
using System;

public abstract class TutorialActionBase<T> : MonoBehaviour
{
	private TutorialManager Manager;
	/// <summary>
	/// Fetched lazily and cached on first use.
	/// </summary>
	protected TutorialManager manager {
		get {
			return Manager ?? (Manager = TutorialManager.Instance);
		}
	}

	private TutorialPointerManager Pointer;
	protected TutorialPointerManager pointer {
		get {
			return Pointer ?? (Pointer = TutorialPointerManager.Instance);
		}
	}

	private void Awake()
	{
		if (!manager.InTutorial) {
			return;
		}
		SetAction();
	}

	protected abstract void SetAction();

	public Action SceneLoaded = () => {};
}
