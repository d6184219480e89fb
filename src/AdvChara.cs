/*
 * Shows a character portrait on a RawImage, optionally with a face texture blended in by a
 * material built from faceShader in Awake. SetChara derives the body and face file names, LoadBody
 * and LoadFace fetch the textures asynchronously, and OnLoadFinish records the names and calls
 * show. Each callback compares a captured loadId, which SetChara and Hide bump, so results from
 * superseded loads are dropped.
 */
using System.Collections;
using System.Collections.Generic;
using Donuts.Common;
using UnityEngine;
using UnityEngine.UI;

public class AdvChara : MonoBehaviour
{
	public enum Position { Zero, One, Two, Three, Four, Five, Six }

	private const float FadeDuration = 0.5f;
	private const float IntimateCharaScale = 0.8f;

	private System.Action onShow;

	// adv_chara_fileName, (x,y)
	private static Dictionary<string, Vector2> facePosition;

	[SerializeField] private RawImage body;
	[SerializeField] private Shader faceShader;

	private Texture currentChara;
	private Texture currentFace;
	private Material mat;
	private int loadId = 0;


	public static void Initialize(TaskQueue queue)
	{
		if (facePosition == null)
		{
			queue.EnqueueLoadText("characterFacePosition.txt", text =>
			{
				facePosition = new Dictionary<string, Vector2>();
				// Each line must read name,x,y; a repeated name makes Add throw.
				foreach (string s in text.Split('\n'))
				{
					string[] d = s.Split(',');
					facePosition.Add("adv_chara_" + d[0], new Vector2(float.Parse(d[1]), float.Parse(d[2])));
				}
			});
		}
	}

	private void Awake()
	{
		mat = new Material(faceShader);
		body.material = mat;
	}

	public void SetChara(string fileName)
	{
		StopAllCoroutines();
		loadId++;

		bool isAdvChara = fileName.StartsWith("adv");
		// Five underscore-separated parts mean body plus face: 'adv_chara_a_b_01' loads body
		// 'adv_chara_a_b' after the last three characters are cut.
		bool isCharaWithFace = fileName.Split('_').Length == 5;

		// 前回ロードしたキャラクターと同じファイルを設定したとき
		if (currentFaceFileName == fileName)
		{
			show(isCharaWithFace);
			return;
		}

		string bodyFileName = isCharaWithFace ? fileName.Substring(0, fileName.Length - 3) : fileName;
		LoadBody(bodyFileName, fileName, isCharaWithFace);
		float scale = isAdvChara ? 1f : IntimateCharaScale;
		transform.SetLocalScale(scale);
	}

	private void LoadBody(string bodyFileName, string faceFileName, bool hasFace)
	{
		if (bodyFileName != currentCharaFileName)
		{
            int id = loadId;
			SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(bodyFileName + ".png", t =>
			{
				if (id != loadId) { return; }
				currentChara = t;
				if (hasFace)
				{
					LoadFace(bodyFileName, faceFileName);
				}
				else
				{
					OnLoadFinish(bodyFileName, faceFileName, false);
				}
			}, 1f);
		}
		else if (hasFace)
		{
			LoadFace(bodyFileName, faceFileName);
		}
		else
		{
			OnLoadFinish(bodyFileName, faceFileName, false);
		}
	}

	private void LoadFace(string bodyFileName, string faceFileName)
	{
		int id = loadId;
		Texture chara = currentChara;
		SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(faceFileName + ".png", t =>
		{
			t.filterMode = FilterMode.Point;
			// Dropped if the body changed or a newer SetChara or Hide ran during the load.
			if (chara != currentChara || id != loadId) { return; }
			currentFace = t;
			OnLoadFinish(bodyFileName, faceFileName, true);
		}, 1f);
	}

	private string currentCharaFileName = string.Empty;
	private string currentFaceFileName = string.Empty;

	private void OnLoadFinish(string bodyFileName, string faceFileName, bool hasFace)
	{
		currentCharaFileName = bodyFileName;
		currentFaceFileName = faceFileName;
		show(hasFace);
	}

	private void show(bool hasFace = true)
	{
		body.texture = currentChara;
		body.SetNativeSize();
		mat.SetTexture("_MainTex", currentChara);
		gameObject.SetActive(true);
		setAlpha(1f);

		if (hasFace)
		{
            mat.SetTexture("_SubTex", currentFace);
			float charaWidth = currentChara.width;
			float charaHeight = currentChara.height;
			// Face size as a fraction of the body: a 100-pixel-wide face on a 400-pixel-wide body
			// gives 0.25.
			mat.SetFloat("_ScaleX", currentFace.width / charaWidth);
			float rateY = currentFace.height / charaHeight;
			mat.SetFloat("_ScaleY", rateY);
			Vector2 pos = facePosition[currentCharaFileName];
			mat.SetFloat("_PositionX", pos.x / charaWidth);
			// With pos.y 100, body height 800 and rateY 0.25 this is 1 - 0.125 - 0.25 = 0.625.
			mat.SetFloat("_PositionY", 1f - pos.y / charaHeight - rateY);
		}
		else
		{
			mat.SetTexture("_SubTex", null);
		}

		// Queued fades run once, overriding the alpha of 1 set above, and are then cleared.
		if (onShow != null)
		{
			onShow();
			onShow = null;
		}
	}

	public void Hide()
	{
		loadId++;
		StopAllCoroutines();
		onShow = null;
		body.gameObject.SetActive(false);
	}

	public void FadeIn(float duration = AdvChara.FadeDuration)
	{
		// Takes effect at the next show; a repeat SetChara of the same file shows at once, so
		// queue the fade before calling it.
		onShow += () =>
		{
			StartCoroutine(fade(0, 1, duration));
		};
	}

	public void FadeOut(float duration = AdvChara.FadeDuration)
	{
		onShow += () =>
		{
			StartCoroutine(fade(1, 0, duration));
		};
	}

	private IEnumerator fade(float from, float to, float duration)
	{
		// Ends on the exact target; a duration of 0 skips the loop.
		for (float t = 0; t < duration; t += Time.deltaTime)
		{
			setAlpha(Mathf.Lerp(from, to, t / duration));
			yield return null;
		}
		setAlpha(to);
	}

	private void setAlpha(float r)
	{
		mat.SetFloat("_Alpha", r);
	}

	public void Activate() { body.color = Color.white; }
	public void Deactivate() { body.color = Color.gray; }
}
