/*
 * Builds the score panel of the live result. Score, high score and max combo count up from zero
 * once numberUpdateStartTween finishes showing, and the evaluation counts are set at once. The
 * leader's voice message is shown, and its voice plays outside the tutorial. onFinish runs when
 * lastTween finishes showing.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class LiveStageResultScore : LiveStageResultPart
{

	[SerializeField] ImageString scoreNumber;
	[SerializeField] ImageString hiscoreNumber;
	[SerializeField] ImageString comboNumber;
	[SerializeField] Image evaluationBg;
	[SerializeField] ImageString[] evaluationNumbers;
	[SerializeField] Text message;
	[SerializeField] FrameTween messageTween;
	[SerializeField] FrameTween numberUpdateStartTween;
	[SerializeField] FrameTween lastTween;

	/// <summary>
	/// These are the font types for the evaluation counters by index, so evaluationNumbers must not
	/// have more entries than this array.
	/// </summary>
	readonly ImageString.Type[] NumberSizes = new ImageString.Type[] { 
		ImageString.Type.LiveStageScore48,
		ImageString.Type.LiveStageScore36, 
		ImageString.Type.LiveStageScore36, 
		ImageString.Type.LiveStageScore30, 
		ImageString.Type.LiveStageScore30 
	};

	public void Initialize(LiveStageResultManager.Data data, Action onFinish)
	{
		scoreNumber.Initialize(ImageString.Type.LiveStageScoreBlue);
		scoreNumber.SetText(0);
		hiscoreNumber.Initialize(ImageString.Type.LiveStageScoreBlue);
		hiscoreNumber.SetText(0);
		comboNumber.Initialize(ImageString.Type.LiveStageScoreBlue);
		comboNumber.SetText(0);
		for (int i = 0; i < evaluationNumbers.Length; ++i)
		{
			evaluationNumbers[i].Initialize(NumberSizes[i]);
			// Evaluations is read from index 1, so counter i shows entry i+1 and entry 0 is never
			// shown.
			evaluationNumbers[i].SetText(data.ScoreManager.Evaluations[i + 1]);
		}

		var voiceType = CharacterVoiceType.LiveStageResult;
		// Ranks of S and above pick the S variant of the result voice.
		if (data.ScoreManager.NowRank >= ScoreRank.S)
			voiceType = CharacterVoiceType.LiveStageResultS;
		var voiceMaster = data.Leader.Master.GetCharacterVoiceMaster(voiceType);
		message.text = voiceMaster != null ? voiceMaster.Message : string.Empty;
		if (!TutorialManager.Instance.InTutorial && voiceMaster != null)
		{
			messageTween.OnShowFinish.AddListener(() => voiceMaster.PlayVoice(null));
		}

		numberUpdateStartTween.OnShowFinish.AddListener(() => 
		{
			var nowScore = data.ScoreManager.NowScore;
			// The high score shown is the larger of this score and the first achieve entry's
			// stored value, e.g. 90000 against 85000 shows 90000.
			var hiScore = Mathf.Max(nowScore, (int)data.Chart.userAchieveList[0].highValue);
			scoreNumber.StartNumberAnimation(AnimeStep, 0, nowScore);
			hiscoreNumber.StartNumberAnimation(AnimeStep, 0, hiScore);
			comboNumber.StartNumberAnimation(AnimeStep, 0, data.ScoreManager.MaxCombo);
		});

		lastTween.OnShowFinish.AddListener(() => onFinish());
	}
}
