/*
 * Shows left and right tap buttons whose animations follow the input state on each update, using
 * the second animation set when isAddEvaluation is true.
 */
using UnityEngine;

public class TapButton : MonoBehaviour
{
	[SerializeField]
	private SsSprite left;

	[SerializeField]
	private SsSprite right;

	/// <summary>
	/// 通常
	/// </summary>
	[SerializeField]
	private SsAnimation[] leftDeactive;

	/// <summary>
	/// タップ中
	/// </summary>
	[SerializeField]
	private SsAnimation[] leftActive;

	/// <summary>
	/// 通常
	/// </summary>
	[SerializeField]
	private SsAnimation[] rightDeactive;

	/// <summary>
	/// タップ中
	/// </summary>
	[SerializeField]
	private SsAnimation[] rightActive;

	private bool isCalibration;

	public void SetSpeed(float rate)
	{
		// Playback speed is the rate divided by the first left active animation's FPS, and both
		// sprites share it.
		var speed = rate / leftActive[0].FPS;
		left.Speed = speed;
		right.Speed = speed;
	}

	public void DeleteLeft()
	{
		Destroy(left.gameObject);
		// After this only the right sprite is updated, and it reacts to input on either side.
		isCalibration = true;
	}

	public void UpdateState(InputManager input, bool isAddEvaluation)
	{
		// 0 -> normal 1 -> extra
		int index = (!isAddEvaluation) ? 0 : 1;

		if (isCalibration)
		{
			right.Animation = input.Any ? rightActive[index] : rightDeactive[index];
		}
		else
		{
			left.Animation = input.Left ? leftActive[index] : leftDeactive[index];
			right.Animation = input.Right ? rightActive[index] : rightDeactive[index];
		}
	}
}
