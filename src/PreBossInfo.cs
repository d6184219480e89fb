/*
 * Fills the boss info panel for a legend or a raid boss; both SetData overloads first activate the
 * object and queue the frame and gauge sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;

public class PreBossInfo : MonoBehaviour {
	[SerializeField] Image frame;
	[SerializeField] Text bossName;
	[SerializeField] Text level;
	[SerializeField] Text winCount;
	[SerializeField] Text type;
	[SerializeField] Text hp;
	[SerializeField] Image gauge;

	void initialize(TaskQueue task) {
		gameObject.SetActive(true);
		task.EnqueueLoadSprite(SpriteID.PreBossBattleInfoFrame, s => frame.sprite = s);
		task.EnqueueLoadSprite(SpriteID.PreBossBattleHPGauge, s => gauge.sprite = s);
	}

	public void SetData(TaskQueue task, LegendBoss info) {
		initialize(task);
		bossName.text = info.partyName;
		level.text = info.level.ToString();
		winCount.text = info.win.ToString();
		type.text = CardTypeMaster.GetByPK(info.partyType).TypeName;
		// A legend boss is shown at full health: hp is written on both sides of the slash and the
		// gauge is left unscaled.
		hp.text = string.Concat(info.hp, "/", info.hp);
	}

	public void SetData(TaskQueue task, RaidBossBattleForRaidBattlePreparation info) {
		initialize(task);
		var boss = info.raidBoss;
		bossName.text = boss.partyName;
		level.text = boss.level.ToString();
		winCount.text = info.winNum.ToString();
		type.text = CardMaster.GetByPK(boss.bossMemberId1).CardTypeMaster.TypeName;
		hp.text = string.Concat(boss.hp, "/", boss.maxHp);
		// The float cast avoids integer division: 250 of 1000 scales the gauge to 0.25.
		gauge.transform.SetLocalScaleX((float)boss.hp / boss.maxHp);
	}
}
