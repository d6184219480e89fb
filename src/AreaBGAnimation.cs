/*
 * Drives a background sprite animation: Show restarts it and fires a callback at frame 30, and
 * ChangeBackground puts a loaded texture into the before and after slots and plays the transition.
 */
using System;
using Donuts;
using UnityEngine;

public class AreaBGAnimation : MonoBehaviour
{
	private const int BeforeIndex = 1;
	private const int AfterIndex = 2;

	private const int ShowFinishFrame = 30;  // 表示完了フレーム番号
	private const int BeforeFrame = 50;
	private const int AfterFrame = 60;

	[SerializeField]
	private SsSprite anime;

	public void Show(Action onFinish)
	{
		anime.PlayAtStart = false;
		anime.AnimFrame = 0;

		anime.ClearFrameEvents();
		anime.AddFrameEvent(ShowFinishFrame, onFinish);

		gameObject.SetActive(true);

		var meshRenderer = anime.GetComponent<MeshRenderer>();
		meshRenderer.enabled = false;
		StartCoroutine(GameUtility.WaitFrame(() => meshRenderer.enabled = true, 1));
	}

	public void ChangeBackground(string fileName)
	{
		ResourceManager.Instance.LoadTexture(fileName, tex =>
		{
			// Before frame 50 both slots get the new texture; past it, the old after texture
			// becomes the before texture and frames 50 to 60 replay.
			if (anime.AnimFrame < BeforeFrame)
			{
				anime.SetTextureAtIndex(BeforeIndex, tex);
				anime.SetTextureAtIndex(AfterIndex, tex);
				anime.Play();
			}
			else
			{
				anime.SetTextureAtIndex(BeforeIndex, anime.GetTextureAtIndex(AfterIndex));
				anime.SetTextureAtIndex(AfterIndex, tex);
				anime.AnimFrame = BeforeFrame;
				anime.EndFrame = AfterFrame;
				anime.Play();
			}
		});
	}
}
