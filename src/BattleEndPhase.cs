/*
 * Shows the win or lose screen, with its sound effect, according to the battle result. The win
 * animation loops between two frames until the user taps, and the tap ends the phase.
 */
using Donuts;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>バトル終了フェイズ。勝ち負け絵を表示する。</summary>
public class BattleEndPhase : BattlePhase
{
	private enum EventFrame
	{
		WinLoopStart = 22,
		WinLoopEnd = 60,
	}

	[UnityEngine.SerializeField]
	private SsSprite ssBattleEndWin = null;
	[UnityEngine.SerializeField]
	private SsSprite ssBattleEndLose = null;

	public override void Initialize(TaskQueue queue)
	{
	}

	public override void Play()
	{
		// Win means the player won; any other value shows the lose screen.
		if (manager.Param.response.Battle.Result.winOrLose == (int)BattleResultManager.WinOrLose.Win)
		{
			ssBattleEndWin.gameObject.SetActive(true);
			// When the animation reaches WinLoopEnd it jumps back to WinLoopStart, so frames 22 to
			// 60 repeat until the phase ends.
			ssBattleEndWin.AddFrameEvent((int)EventFrame.WinLoopEnd, () => ssBattleEndWin.AnimFrame = (int)EventFrame.WinLoopStart);
            SoundManager.Instance.PlaySE(SE.BattleWin);
        }
        else
		{
			ssBattleEndLose.gameObject.SetActive(true);
            SoundManager.Instance.PlaySE(SE.BattleLose);
        }
	}

	protected override void onTouch()
	{
		onFinish();
	}

	/// <summary>
	/// A skip request does not end this phase; it starts the result display, which then waits for a
	/// tap like a normal play.
	/// </summary>
	public override void Skip()
	{
		Play();
	}

	protected override void destroyAnimations()
	{
		Destroy(ssBattleEndWin.gameObject);
		Destroy(ssBattleEndLose.gameObject);
		Destroy(gameObject);
	}
}
