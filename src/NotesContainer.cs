/*
 * Maps a note's type and state to its animation: noteDatas is indexed by the Note.Type value and
 * each entry's States by the Note.State value, so both arrays must follow enum order.
 */
using UnityEngine;

public class NotesContainer : MonoBehaviour
{
	/// <summary>
	/// 再生するアニメーションを各ノーツに持たせる
	/// </summary>
	[System.Serializable]
	private class AnimationContainer
	{
		/// <summary>
		/// 要素1つで機能する
		/// </summary>
		public SsAnimation[] States;
	}

	[SerializeField]
	private AnimationContainer[] noteDatas;

	/// <summary>
	/// ノーツの状態から再生するアニメーションを取得する
	/// </summary>
	public SsAnimation GetAnimation(Note.Type type, Note.State state)
	{
		return noteDatas[(int)type].States[(int)state];
	}
}
