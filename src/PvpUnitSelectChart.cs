using UnityEngine;
using UnityEngine.UI;

public class PvpUnitSelectChart : MonoBehaviour
{
	/// <summary> 曲名 </summary>
	[SerializeField]
	private Text songName;
	/// <summary> ExtraやHardやNormal </summary>
	[SerializeField]
	private Image chartType;
	/// <summary> ExtraやHardやNormalの画像 </summary>
	[SerializeField] 
	private Image difficultyImage;
	/// <summary> chartTypeに使われる画像たち </summary>
	[SerializeField] 
	private Sprite[] typeSprites;
	/// <summary> difficultyImageに使われる画像たち </summary>
	[SerializeField]
	private Sprite[] difficultySprites;

	/// <summary>
	/// ExtraやHardやNormal の画像と　曲名、譜面データを初期化
	/// </summary>
	/// <param name="chart">譜面データ</param>
	public void Initialize(NetworkModel.Chart chart)
	{
		songName.text = chart.chartName;
		// type and difficulty index the sprite arrays directly, so each array needs an entry for
		// every value the server sends.
		chartType.sprite = typeSprites[chart.type];
		difficultyImage.sprite = difficultySprites[chart.difficulty];
	}
}
