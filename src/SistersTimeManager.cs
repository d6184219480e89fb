/*
 * Keeps a 0 to 100 point gauge that switches extra mode with hysteresis: it turns on only at
 * exactly 100 and stays on until points fall below 80. Each switch notifies every toggler and
 * replays the start or end effect and sound. In extra mode the number is hidden one frame later.
 */
using UnityEngine;

public class SistersTimeManager : MonoBehaviour
{
	private const int KeepBorder = 80;
	private const int MaxPoint = 100;

	[SerializeField]
	private SsSprite gauge;

	[SerializeField]
	private SsSprite number;

	[SerializeField]
	private SsSprite effect;

	[SerializeField]
	private SsSprite upEffect;

	[SerializeField]
	private SsSprite[] toggleEffects;

	[SerializeField]
	private SistersTimeToggler[] togglers;

	private int point;

	public bool IsExtra { get; private set; }

	// Use this for initialization
	void Start()
	{
		toggleEffects.ForEach(t => t.SetHideOnFinished());
	}

	public void AddPoint(Evaluation evaluation)
	{
		AddPoint(LiveStageConfig.Instance._fluctuation_extra_point_table[(int)evaluation].value);
	}

	public void AddPoint(int p)
	{
		point = Mathf.Clamp(point + p, 0, MaxPoint);

		if (!IsExtra && point == MaxPoint)
		{
			toggle(true);
		}
		else if (IsExtra && point < KeepBorder)
		{
			toggle(false);
		}

		if (IsExtra)
		{
			// In extra mode the gauge shows only the 80 to 100 band: 90 points gives rate 0.5,
			// which is half the end frame.
			var rate = (point - KeepBorder) / (float)(MaxPoint - KeepBorder);
			gauge.AnimFrame = Mathf.Lerp(0f, gauge.EndFrame, rate);
		}
		else
		{
			// Outside extra mode the raw point value is used directly as the frame number.
			number.AnimFrame = point;
			gauge.AnimFrame = point;
			upEffect.AnimFrame = 0f;
			upEffect.Play();
		}

		effect.gameObject.SetActive(point >= KeepBorder);
	}

	/// <summary>
	/// フィーバーのオンオフを切り替える
	/// </summary>
	void toggle(bool isExtra)
	{
		IsExtra = isExtra;

		togglers.ForEach(t => t.OnChange(IsExtra));

		//ゲージの中に存在するときのみ消すためだけに1フレーム待つ
		StartCoroutine(GameUtility.WaitFrame(() =>
		{
			number.gameObject.SetActive(!IsExtra);
		}));

		GameUtility.SimpleReplay(toggleEffects[!isExtra ? 0 : 1]);
		SoundManager.Instance.PlaySE("InGameSE_SistersTime" + (!isExtra ? "End" : "Start"));
	}
}
