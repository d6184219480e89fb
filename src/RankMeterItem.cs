/*
 * A rank marker on the score meter. Initialize places it at its rank's threshold: a table rate of
 * 50 moves it 98 along x, while 100 would give 196 and is capped to 192. Activate swaps to the
 * active animation on the same frame.
 */
using UnityEngine;

public class RankMeterItem : MonoBehaviour
{
	private const float MaxPos = 196f;
	private const float LimitPos = 192f;

	[SerializeField]
	public ScoreRank Target;

	[SerializeField]
	private SsSprite anime;

	[SerializeField]
	private SsAnimation active;

	[SerializeField]
	private SsAnimation deactive;

	public void Initialize()
	{
		var index = (int)Target;
		var rate = LiveStageConfig.Instance._target_score_rank_table[index].rate / 100f;
		transform.AddLocalPositionX(Mathf.Min(MaxPos * rate, LimitPos));
		anime.AnimFrame = index - 1;
	}

	public void Activate()
	{
		anime.Animation = active;
		anime.AnimFrame = (int)Target - 1;
	}
}
