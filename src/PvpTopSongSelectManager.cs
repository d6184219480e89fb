/*
 * Prepares and plays the jacket flash that leads into unit selection. SetDatas stores the server
 * response and picks the selected chart plus up to four random others. It queues their jacket
 * textures for loading and runs the callback after them. Show should follow that, so flashImages
 * is filled. Show cycles the jackets and starts the frame tweens, and the last tween's finish
 * loads the unit select sub-scene with the response's time limit and unit list.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Topsongの曲選択部分のマネージャー
/// </summary>
public class PvpTopSongSelectManager : MonoBehaviour
{
	/// <summary>フラッシュするランダム画像の数</summary>
	private const int RandomImageNum = 4;

	/// <summary>フラッシュする間の時間</summary>
	private const float FlashTime = .3f;

	/// <summary>見出し</summary>
	[SerializeField]
	private Image heading;

	/// <summary>見出し画像</summary>
	[SerializeField]
	private Sprite headingSprite;

	/// <summary>選択を表すフレーム</summary>
	[SerializeField]
	private Image selectedLevelImage;

	/// <summary>ボスやハードといった画像</summary>
	[SerializeField]
	private Sprite[] selectedLevelSprites;

	/// <summary>ジャケットを表示するテクスチャ</summary>
	[SerializeField]
	private RawImage jacketImage;

	/// <summary>動かして表示するフレーム部分</summary>
	[SerializeField]
	private FrameTween[] scopeTweens;

	/// <summary>サーバーから受け取ったデータ</summary>
	private NetworkModel.ResPvpLiveChartUnit res;

	/// <summary>フラッシュするための画像のリスト</summary>
	private List<Texture2D> flashImages = new List<Texture2D>();

	/// <summary>
	/// 選択した譜面と、フラッシュするランダムな譜面のデータをセットする。セットしたらコールバックさせて終了させる。
	/// </summary>
	/// <param name="res">選択した歌のデータ</param>
	/// <param name="callback">終了時のコールバック</param>
	public void SetDatas(NetworkModel.ResPvpLiveChartUnit res, Action callback)
	{
		this.res = res;

		var pvpEventChartList = res.pvpEventChartList;
		// First throws if no chart is flagged as selected. The chart's difficulty value is used
		// directly as an index into selectedLevelSprites.
		var selectedChart = pvpEventChartList.First(c => c.isSelected);

		var task = new TaskQueue();
		selectedLevelImage.sprite = selectedLevelSprites[selectedChart.chartList.difficulty];

		// isSelectedが立っているのでフィルタ掛けて、その中から表示する曲をランダムに選ぶ
		var randomCharts = pvpEventChartList.Where(c => !c.isSelected)
																				.OrderBy(i => Guid.NewGuid())
																				.Take(RandomImageNum)
																				.ToList();
		// isSelectedが立っているchartも表示するので、リストに突っ込む
		randomCharts.Add(selectedChart);

		// フラッシュするための画像を読み込んで、リストに突っ込む
		randomCharts.ForEach(chart =>
		{
			// Each finished texture is appended, so one SetDatas call with four random charts plus
			// the selected one adds up to five textures.
			task.EnqueueLoadTexture(chart.chartList.GetJacketName(), t =>
			{
				flashImages.Add(t);
			});
		});

		// The callback is queued after every load, so it runs only once the queue has passed them.
		task.Enqueue(callback);
		task.Start();
		// Chartをセッションデータに入れておく
		Player.Instance.SetSession<NetworkModel.Chart>(SessionKey.LiveStageChart, selectedChart.chartList);
	}

	/// <summary>
	/// 曲選択シーンのアニメーションを開始させる。フラッシュするランダムな譜面のジャケットを一定時間ごとにチカチカさせ、
	/// フレームが移動して狭まる
	/// </summary>
	public void Show()
	{
		heading.sprite = headingSprite;
		this.gameObject.SetActive(true);
		StartCoroutine(startAnimation());
	}

	private IEnumerator startAnimation()
	{
		// Each jacket stays up for 0.3 s; with five textures the flash lasts 1.5 s before the
		// frames start moving.
		foreach (var flashImage in flashImages)
		{
			jacketImage.texture = flashImage;
			yield return new WaitForSeconds(FlashTime);
		}

		// The unit select opens once the last frame has closed in on the selected jacket.
		scopeTweens.Last().OnShowFinish.AddListener(() =>
			SceneManager.Instance.LoadSubScene(SubScene.PvpUnitSelect, new PvpUnitSelectLoadParameter(res.timeLimit, res.unitList)));
		// The listener is attached before any tween starts, so the last frame's finish event
		// cannot fire unobserved.
		Array.ForEach(scopeTweens, t =>
		{
			t.gameObject.SetActive(true);
			t.StartTween();
		});
	}
}
