/*
 * Fills and animates a pop-up card with one player's event stats. Initialize takes either the
 * player's or the rival's status and writes the rating, win, lose and draw counts and straight
 * wins. It uses isRival to choose the name, ranking and total point display. Show slides the card
 * up to y 0 and fades the frame in, and tapping the overlay runs Hide, which slides it down to y
 * -640. Input stays blocked during each slide and is released when the slide ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PvpVoltageCard : MonoBehaviour
{
	/// <summary>非表示時に移動するY座標</summary>
	private const int HideY = -640;

	/// <summary>移動する秒数</summary>
	private const float MoveTime = .2f;

	/// <summary>非表示アニメーションするときに使うオーバーレイ</summary>
	[SerializeField]
	private Button overlay;

	/// <summary>タップしてくださいのアイコン</summary>
	[SerializeField]
	private GameObject tapToClose;

	/// <summary>背景部分のフレーム</summary>
	[SerializeField]
	private Image frame;

	/// <summary>自分のユーザー名</summary>
	[SerializeField]
	private Text userName;

	/// <summary>自分と相手のランキング</summary>
	[SerializeField]
	private ImageString Rank;

	/// <summary>ストレートウィン数</summary>
	[SerializeField]
	private ImageString StraightWins;

	/// <summary>自分も相手も複数の数値を表示するので、その数値表示部分</summary>
	[SerializeField]
	private ImageString[] imageStrings;

	/// <summary>カードを初期化して、オーバーレイのタップなどのイベントを登録する</summary>
	/// <param name="status">自分か相手のステータス</param>
	/// <param name="isRival">相手ならtrue</param>
	public void Initialize(ResPvpUserEventStatusBase status, bool isRival)
	{
		overlay.AddCancelSE();
		overlay.onClick.AddListener(Hide);
		// Zero duration makes the frame transparent at once, ready for the fade-in in Show.
		frame.CrossFadeAlpha(0f, 0f, false);
		imageStrings.ForEach(imageString => imageString.Initialize(ImageString.Type.LiveStageScore30));
		Rank.Initialize(ImageString.Type.LiveStageScore48);
		StraightWins.Initialize(ImageString.Type.PvpResultPink);

		// First throws unless the status holds one entry each for win, lose and draw.
		var winResult = status.matchResultInfo.First(r => r.matchResultType == (long)MatchResult.Win);
		var loseResult = status.matchResultInfo.First(r => r.matchResultType == (long)MatchResult.Lose);
		var drawResult = status.matchResultInfo.First(r => r.matchResultType == (long)MatchResult.Draw);

		// The array is indexed by ImageStringType, so its element order must follow that enum.
		imageStrings[(int)ImageStringType.Voltage].SetText(status.rating);
		imageStrings[(int)ImageStringType.Win].SetText(winResult.matchResultNum);
		imageStrings[(int)ImageStringType.Lose].SetText(loseResult.matchResultNum);
		imageStrings[(int)ImageStringType.Even].SetText(drawResult.matchResultNum);
		StraightWins.SetText(status.straightWins);

		if (isRival)
		{
			// When isRival is true, the status must be a RivalPvpEventStatus; otherwise the
			// as-cast yields null and the next line throws.
			var rival = status as NetworkModel.RivalPvpEventStatus;
			userName.text = rival.UserName;
			// The rival card hides its total point field, while the player's card fills it from
			// numEventPoint.
			imageStrings[(int)ImageStringType.TotalPoint].gameObject.SetActive(false);
			Rank.SetText(rival.eventRanking);
		}
		else
		{
			var user = status as NetworkModel.UserPvPEventStatus;
			userName.text = Player.Instance.UserStatus.userName;
			imageStrings[(int)ImageStringType.TotalPoint].SetText(user.numEventPoint);
			Rank.SetText(user.userEventRanking);
		}
	}

	/// <summary>カードを表示する、スライドインのアニメーションで画面内に移動する</summary>
	public void Show()
	{
		InputBlocker.Instance.Block();
		overlay.gameObject.SetActive(true);
		frame.CrossFadeAlpha(1f, MoveTime, false);
		// Without oncompletetarget, iTween sends onShow to this same GameObject, whose handler
		// releases the input block.
		iTween.MoveTo(gameObject, iTween.Hash(
				"y", 0,
				"time", MoveTime,
				"easeType", iTween.EaseType.linear,
				"onComplete", "onShow"
			));
	}

	/// <summary>Showのアニメーションのコールバック、タップしてくださいを表示して、タッチ操作のブロックを解除する</summary>
	private void onShow()
	{
		tapToClose.SetActive(true);
		InputBlocker.Instance.Release();
	}

	/// <summary>カードを非表示にする。オーバーレイを非表示にして、タッチ操作をブロックし、スライドアウトのアニメーションを行う</summary>
	public void Hide()
	{
		InputBlocker.Instance.Block();
		overlay.gameObject.SetActive(false);
		tapToClose.SetActive(false);
		frame.CrossFadeAlpha(0f, MoveTime, false);
		// The completion message goes straight to InputBlocker's Release, so input stays blocked
		// until the card reaches y -640.
		iTween.MoveTo(gameObject, iTween.Hash(
				"y", HideY,
				"time", MoveTime,
				"easeType", iTween.EaseType.linear,
				"onComplete", "Release",
				"onCompleteTarget", InputBlocker.Instance.gameObject
			));
	}

	/// <summary>数値表示部分の並び</summary>
	private enum ImageStringType
	{
		Voltage = 0,
		TotalPoint = 1,
		Win = 2,
		Lose = 3,
		Even = 4,
	}
}
