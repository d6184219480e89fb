/*
 * Shows the my page character's stand-up illustration and a speech balloon with weighted-random
 * voice lines. SetData loads the texture, groups the character's voices by type, loads the
 * character's voice cue sheet and hooks taps to Tap lines. Each ChangeMessage stops the pending
 * timer, opens the balloon, picks a line and starts a new 15 second timer that shows a Timer line.
 * Lines therefore keep cycling until paused, and OnDestroy unloads the cue sheet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class MyPageChara : MonoBehaviour
{
	public enum MessageType
	{
		Default = 1,
		Tap = 2,
		Timer = 3
	}

	private const float AnimationSpeed = 0.1f;
	private const float MessageChangeTime = 15f;

	[SerializeField]
	private RawImage image;

	[SerializeField]
	private GameObject baloon;

	[SerializeField]
	private Text message;

	[SerializeField]
	private Button tapButton;

	private Dictionary<MessageType, List<NetworkModel.CharaVoice>> messages;

	private CardMaster master;

	private IEnumerator timer;

	public void SetData(NetworkModel.ResMyPage model, TaskQueue task)
	{
		master = CardMaster.GetByPK(model.character.cardId);

		task.EnqueueLoadTexture(master.GetStandUpIllustFileName(), tex =>
		{
			image.texture = tex;
			image.gameObject.SetActive(true);
		});

		//キャラ情報
		messages = new Dictionary<MyPageChara.MessageType, List<NetworkModel.CharaVoice>>();
		messages[MessageType.Default] = new List<NetworkModel.CharaVoice>();
		messages[MessageType.Tap] = new List<NetworkModel.CharaVoice>();
		messages[MessageType.Timer] = new List<NetworkModel.CharaVoice>();
		foreach (var voice in model.character.charaVoice)
		{
			// Voice types must be 1 to 3; any other value has no list, and the dictionary indexer
			// throws.
			messages[(MessageType)voice.type].Add(voice);
		}

		//ボイスキュー読み込み
		SoundManager.Instance.LoadCue(CueSheet.general, master.CharacterId);

		//タップメッセージセット
		tapButton.onClick.AddListener(() =>
		{
			ChangeMessage(MessageType.Tap);
		});
	}

	/// <summary>
	/// 会話をこの場で変更する
	/// </summary>
	public void ChangeMessage(MessageType type)
	{
		Pause();
		message.text = string.Empty;

		//吹き出し演出
		baloon.transform.SetLocalScaleX(0f);
		iTween.ScaleTo(baloon, iTween.Hash("x", 1, "time", AnimationSpeed, "easetype", iTween.EaseType.linear));

		//会話を決定してくる
		changeMessage(type);
	}

	private void changeMessage(MessageType type)
	{
		// The rates are passed as weights, and the returned index selects from the same list, so
		// both keep one order.
		var rates = messages[type].Select(m => (int)m.rate).ToArray();
		var index = GameUtility.WeightRandomPickup(rates);
		var target = messages[type][index];

		message.text = target.message;
		// The .ogg and .caf extensions are stripped, so the voice is played by its bare name.
		StartCoroutine(playVoice(target.filename.Replace(".ogg", string.Empty).Replace(".caf", string.Empty)));

		//会話の消去タイマーを作りなおす
		timer = changeTimer();
		StartCoroutine(timer);
	}

	private IEnumerator playVoice(string fileName)
	{
		//画面遷移中は鳴らさない
		while (Time.timeScale == 0)
		{
			yield return null;
		}

		SoundManager.Instance.PlayVoice(fileName);
	}

	private IEnumerator changeTimer()
	{
		//少し時間を空けて演出する
		yield return new WaitForSeconds(MessageChangeTime);

		ChangeMessage(MessageType.Timer);
	}

	public void Pause()
	{
		if (timer != null)
		{
			StopCoroutine(timer);
		}
	}

	/// <summary>
	/// Restarts the same enumerator that Pause stopped; before any message has been shown, timer is
	/// null and nothing runs.
	/// </summary>
	public void Unpause()
	{
		if (timer != null)
			StartCoroutine(timer);
	}

	void OnDestroy()
	{
		if (master != null)
			SoundManager.Instance.UnLoadCue(CueSheet.general, master.CharacterId);
	}
}
