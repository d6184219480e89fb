/*
 * Shows the raid chain count, effect and countdown before a boss battle. SetData loads the
 * sprites, writes the numbers and starts toggle, which swaps the first two number and chain images
 * back and forth until the time runs out and then destroys the object.
 */
using Donuts.Common;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using NetworkModel;

public class PreBossChain : MonoBehaviour {
	[SerializeField] Image frame;
	[SerializeField] ImageString[] numbers;
	[SerializeField] Image[] chains;
	[SerializeField] Image icon;
	[SerializeField] ImageString effect;
	[SerializeField] Image percent;

	/// <summary>
	/// Paired by index with ToggleSpeed: at 60 s or less left the swap comes every 1/6 s, up to 180
	/// s every 1/2 s, up to 300 s every second.
	/// </summary>
	readonly int[] ToggleSeconds = new int[]{60, 180, 300};
	readonly float[] ToggleSpeed = new float[]{1/6f, 1/2f, 1/1f};
	const int ChainWidth = 48;
	const int EffectWidth = 20;

	public void SetData(TaskQueue task, RaidBossBattleForRaidBattlePreparation info) {
		gameObject.SetActive(true);
		task.EnqueueLoadSprite(SpriteID.PreBossBattleRaidChainFrame, s=> frame.sprite = s);
		task.EnqueueLoadSprite(SpriteID.PreBossBattleRaidChainIcon, s=> icon.sprite = s);
		task.EnqueueLoadSprite(SpriteID.PreBossBattleRaidChainPercent, s=> percent.sprite = s);

		for(var i = 0; i < numbers.Length; i++) {
			numbers[i].Initialize(SpriteID.PreBossBattleRaidChainNumber0 + i, SpriteID.PreBossBattleRaidChainNumber1 + i);
			numbers[i].Width = ChainWidth;
			numbers[i].SetText(info.chainNum);
			// chains[i] is copied to a local so each sprite callback sets its own image rather
			// than reading i later.
			var chainImage = chains[i];
			task.EnqueueLoadSprite(SpriteID.PreBossBattleRaidChain + i, s => chainImage.sprite = s);
		}
		effect.Initialize(SpriteID.PreBossBattleRaidChainEffectNumber0, SpriteID.None);
		effect.Width = EffectWidth;
		effect.SetText(info.chainEffect);
		StartCoroutine(toggle(info.chainLimitTime));
	}

	IEnumerator toggle(long limitTime) {
		var startTime = Utility.GetUnixTime();
		var time = limitTime;
		var current = 0;

		while(time >= 0) {
			numbers[current].gameObject.SetActive(true);
			chains[current].gameObject.SetActive(true);
			current = 1 - current;
			numbers[current].gameObject.SetActive(false);
			chains[current].gameObject.SetActive(false);

			// Above 300 s the wait lasts until 300 s remain; e.g. 400 s left waits 100 s, while
			// 120 s left matches 180 and waits 0.5 s.
			float waitTime = time - ToggleSeconds[ToggleSeconds.Length - 1];
			for(var i = 0; i < ToggleSeconds.Length; i++) {
				if(time <= ToggleSeconds[i]) {
					waitTime = ToggleSpeed[i];
					break;
				}
			}
			yield return new WaitForSeconds(waitTime);

			// Remaining time is recomputed from the clock rather than by subtracting waits; once
			// it drops below 0 the loop ends.
			time = limitTime - Utility.GetUnixTime() + startTime;
		}
		Destroy(gameObject);
	}
}
