using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;
using NetworkModel;
using CodeStage.AntiCheat.ObscuredTypes;

public class CardListInfo : MonoBehaviour
{
	// ----------------------
	// Fields
	// ----------------------

	/// <summary>
	/// カードの名前.
	/// </summary>
	[SerializeField]
	Text cardName;

	/// <summary>
	/// 現在のレベル.
	/// </summary>
	[SerializeField]
	Text level;

	/// <summary>
	/// 現在のHP.
	/// </summary>
	[SerializeField]
	Text hp;

	/// <summary>
	/// ヴィジュアル.
	/// </summary>
	[SerializeField]
	Text cp;

	/// <summary>
	/// 現在の攻撃力.
	/// </summary>
	[SerializeField]
	Text atk;

	/// <summary>
	/// カードタイプ.
	/// </summary>
	[SerializeField]
	Text type;

	/// <summary>
	/// アピールスキルの名前.
	/// </summary>
	[SerializeField]
	Text skill;

	/// <summary>
	/// センタースキルの名前.
	/// </summary>
	[SerializeField]
	Text leaderSkill;

	/// <summary>
	/// スキルロック判定アイコン.
	/// </summary>
	[SerializeField]
	Image leaderSkillLocked;

	/// <summary>
	/// カードの現在の経験値割合ゲージ.
	/// </summary>
	[SerializeField]
	Transform exp;

	// ----------------------
	// Public Method
	// ----------------------

	/// <summary>
	/// カード情報を与える.
	/// </summary>
	public void SetData(CardListData data)
	{
		var memberCard = data.Card;
		var master = memberCard.Master;

		cardName.text = master.CardName;
		// Shown as "current/max", for example "35/60".
		level.text = memberCard.level + "/" + master.MaxLevel;

		hp.text   = memberCard.hp.ToString();
		cp.text   = master.Cost.ToString();
		atk.text  = memberCard.atk.ToString();
		type.text = master.CardTypeMaster.TypeName;

		skill.text       = master.SkillMemberMaster.SkillName;
		leaderSkill.text = master.SkillLeaderMaster.SkillName;

		// センタースキルをロックしているか.
		leaderSkillLocked.gameObject.SetActive(memberCard.IsLeaderSkillLocked());

		// The gauge is drawn by scaling its width on X, so the progress value is expected to run
		// from 0 to 1.
		exp.SetLocalScaleX(memberCard.GetExpProgress());
	}

	/// <summary>
	/// 未設定時(カードを持たない場合)の初期状態.
	/// </summary>
	public void ClearData()
	{
		// Blanks every Text below this object, including labels that are not data fields.
		GetComponentsInChildren<Text>().ForEach(t => t.text = string.Empty);
		leaderSkillLocked.gameObject.SetActive(false);

		// A scale of 0 hides the exp gauge completely.
		exp.SetLocalScaleX(0f);
	}
}
