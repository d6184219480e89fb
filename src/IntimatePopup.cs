/*
 * Shows the popup for a card reaching maximum intimacy. SetData fills in the icon, the message and
 * the reward text. When the reward carries a scenario, setAdv swaps the OK button for cover and
 * voice buttons. Each of those buttons ends in playAdv, which destroys them and plays the scenario
 * for the card's face id. The popup hides while the scenario plays and comes back with OK shown
 * once it finishes.
 */
using System;
using Donuts;
using Donuts.Network;
using UnityEngine.UI;

public class IntimatePopup : BasePopUp<IntimatePopup>
{
	/// <summary>
	/// Set only on the scenario path, and read later by the voice download and by playAdv.
	/// </summary>
	private long faceId;
	
	private Button ok;
	private Button[] destroyTargets;

	public void SetData(NetworkModel.CardReward reward)
	{
		getChild<LiveStageIcon>("Icon").SetData(reward.Icon, ChartType.dummy);
		var okButton = setLiveStageOKButton();
		okButton.onClick.AddListener(Hide);

		string cardName = CardMaster.GetByPK(reward.cardId).CardName;
		getChild<Text>("Text").text = MessageManager.GetMessage(MessageID.LiveStageIntimateMax, cardName);
		
		string rewardName = RewardTypeExtension.GetIconAndName((RewardType)reward.maxIntimateRewardKind);
		string reward_text = MessageManager.GetMessage(MessageID.LiveStageIntimateMaxReward, reward.rewardNum, rewardName);
		
		if(reward.maxIntimateScenario > 0)
		{
			reward_text += MessageManager.GetMessage(MessageID.LiveStageIntimateMaxScenario);
			faceId = reward.Icon.faceId;
			setAdv();
		}
		
		getChild<Text>("Reward").text = reward_text;
	}
	
	private void setAdv()
	{
		ok = getChild<Button>("OK");
		// Hidden so the scenario buttons are the only way forward; playAdv shows it again.
		ok.gameObject.SetActive(false);
		
		Button cover = getChild<Button>("Cover");
		cover.onClick.AddListener(playAdv);
		
		Button voiceOff = getChild<Button>("VoiceOff");
		voiceOff.onClick.AddListener(playAdv);
		
		Button voiceOn = getChild<Button>("VoiceOn");
		voiceOn.onClick.AddListener(() =>
		{
			ConnectingManager.Instance.Activate();
			InputBlocker.Instance.Block();
			// The voice download is looked up with the Intimate kind and this card's face id.
			var vmaster = VoiceDownloadMaster.GetByPK((int)VoiceDownloadMaster.VoiceType.Intimate, faceId);
			// Success and failure both release the connecting indicator and the input block. After
			// a failed download the scenario still plays, once the error message is closed.
			vmaster.DownloadVoice(this, () =>
								   {
									   ConnectingManager.Instance.Deactivate();
									   InputBlocker.Instance.Release();
									   playAdv();
								   },
								   null,
								   () =>
								   {
									   ConnectingManager.Instance.Deactivate();
									   InputBlocker.Instance.Release();
									   SimplePopup.OkMessageWindow(MessageID.ConnectionFailed, playAdv);
								   });
		});
		
		// Kept so playAdv can destroy all three at once, leaving none to tap again.
		destroyTargets = new Button[]{cover, voiceOff, voiceOn};
		foreach(var target in destroyTargets)
		{
			target.gameObject.SetActive(true);
			target.AddTapSE();
		}
	}
	
	private void playAdv()
	{
		foreach(var target in destroyTargets)
		{
			UnityEngine.Object.Destroy(target.gameObject);
		}
		string advFilePath = ScenarioKindExtention.GetFilePath(ScenarioKind.Intimate, faceId, 0, 0);
		AdvPlayer.CreateInstance(advFilePath, delegate(AdvPlayer player)
		{
			gameObject.SetActive(false);
			ok.gameObject.SetActive(true);
			player.Finish += delegate { gameObject.SetActive(true); };
			player.Play(true, true, AdvPlayer.SkipType.HasRecollection);
		});
	}
}
