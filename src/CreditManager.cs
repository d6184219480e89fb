using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Donuts;
using Donuts.Network;
using UnityEngine.UI;

public class CreditManager : SubSceneBase
{
	/// <summary>
	/// クレジットの拡大率指定用の標準fontSize。
	/// </summary>
	const int StandardAspectFontSize = 23;
	/// <summary>
	/// クレジットの画像切り替わりのフェードデュレーション
	/// </summary>
	const float FadeDuration = 1.0f;
	/// <summary>
	/// クレジットの画像切り替わりの表示時間
	/// </summary>
	const float WaitTime = 4.0f;
	/// <summary>
	/// 画像リスト
	/// </summary>
	[SerializeField]
	RawImage[] images;
	/// <summary>
	/// クレジットテキスト
	/// </summary>
	[SerializeField]
	Text creditText;
	/// <summary>
	/// クレジットテキストをスクロールさせる部分
	/// </summary>
	[SerializeField]
	CreditScroller creditScroller;
	[SerializeField]
	Tween creditTween;
	int cnt;

	readonly List<string> ImageFileNames = new List<string>() {
		"ss_scout_001_01",
		"ss_scout_002_03",
		"ss_scout_003_01",
		"ss_scout_004_01",
		"ss_scout_005_02",
		"ss_scout_006_03",
		"ss_scout_007_02",
		"ss_scout_008_01",
		"ss_scout_009_01",
		"ss_scout_010_01",
		"ss_legend_001",
	};

	List<Texture> textures = new List<Texture>();

	protected override Title title { get { return Title.None; } }
	/// <summary>
	/// 背景なし
	/// </summary>
	protected override Background background { get { return Background.None; } }
	/// <summary>
	/// 三角いらない
	/// </summary>
	protected override bool hasTriangles { get { return false; } }
	/// <summary>
	/// トレーナー画面に戻るボタンいらない
	/// </summary>
	protected override bool hasMyPageBtn { get { return false; } }
	protected override BgmID bgm { get { return BgmID.Credit; } }

	void Start()
	{
		// The artwork loads first; init then reports its step done, so the roll shows once every image is in.
		ImageFileNames.ForEach(name => initTask.EnqueueLoadTexture(name + ".jpg", t => textures.Add(t)));
		initTask.Enqueue(init);
		startTask();
	}

	/// <summary>
	/// 引数のimgにテクスチャを設定する
	/// </summary>
	/// <param name="nextImg">Next image.</param>
	void changeImage(RawImage nextImg)
	{
		// Wraps the index back to the first texture once every loaded texture has been shown, so
		// the artwork cycles endlessly. If textures is empty, the index after wrapping is still 0
		// and textures[0] throws.
		if (cnt == textures.Count) cnt = 0;
		nextImg.texture = textures[cnt++];
    }

	/// <summary>
	/// テクスチャを切り替える
	/// </summary>
	/// <param name="from">Now image.</param>
	/// <param name="to">Next image.</param>
	void shiftImages(RawImage from, RawImage to)
	{
		from.CrossFadeAlpha(0, FadeDuration, false);
		to.CrossFadeAlpha(1, FadeDuration, false);
	}

	/// <summary>
	/// テクスチャを切り替えるループ処理
	/// </summary>
	/// <returns>The shift.</returns>
	private IEnumerator setShift()
	{
		var indexFlg = true;
		while (true) {
			// The image that is about to fade in gets the next texture first, so the new artwork
			// is already in place before the crossfade starts.
			changeImage(images[!indexFlg ? 0 : 1]);
			// The flag picks which of the two images is outgoing and which is incoming; it flips
			// after each wait, so the two images take turns. This needs at least two entries in
			// images.
			shiftImages(images[indexFlg ? 0 : 1], images[!indexFlg ? 0 : 1]);
			// The wait starts when the fade starts, so the 1 second fade counts toward the 4
			// second display time.
			yield return new WaitForSeconds(WaitTime);
			indexFlg = !indexFlg;
		}
    }

	/// <summary>
	/// テキストの設定
	/// </summary>
	/// <param name="txt">Text.</param>
	private void setText(string txt)
	{
		creditText.text = txt;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void init()
	{
		//アスペクト比を見てFontSize小さくする
		if (ScreenManager.GetAspectRatio() < 1.7777778f) {
			creditText.fontSize = StandardAspectFontSize;
		}

		foreach (var img in images) {
			// A zero-duration fade hides every image right away, so the first pass of setShift
			// fades in from transparent.
			img.CrossFadeAlpha(0, 0.0f, false);
		}

		// The image loop and the scrolling start only after the intro tween has finished, not
		// during initialization.
		creditTween.OnFinish += () => {
            //Tweenの終了後にイメージ切り替えのコルーチン開始
            StartCoroutine(setShift());
            //Tween終了後にスクロール開始
            creditScroller.StartSilde();
        };
        // Initialization is reported complete without waiting for the tween or the textures.
        initTask.Next();
	}
}
