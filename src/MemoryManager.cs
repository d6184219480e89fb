/*
 * Singleton whose CheckSuicide invokes the given callback immediately, whatever stage type is
 * passed.
 */
using System;
using UnityEngine;
using Donuts;
using Donuts.Common;

public class MemoryManager : SingletonMonoBehaviour<MemoryManager> {

	public enum Type {
		LiveStage,
		Pvp
	}

	private const float LiveStageSuicideBorder = 0.44f;		// ライブステージの自爆は、44%以上メモリを使用したら
	private const float PvpSuicideBorder = 0.4f;			// 対人ステージの自爆は、40%以上メモリを使用したら

	public void CheckSuicide (Type type, Action callback)
	{
		callback.Invoke ();
	}

}
