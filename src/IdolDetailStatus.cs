/*
 * Displays a card's stats in one panel. SetStatus(UserCard) shows owned values: level over max
 * level, experience progress as the x scale of the exp bar, hp, attack, intimacy over its maximum,
 * and the leader skill lock. SetStatus(CardMaster) shows unowned defaults instead: level 1, an
 * empty bar, default hp and attack, and intimacy 0. Both overloads use setCommon for the type and
 * the skill texts. Name, rarity and cost fields are exposed through properties for
 * IdolDetailPopupManager to fill.
 */
using UnityEngine;
using NetworkModel;

public class IdolDetailStatus : MonoBehaviour {
	[SerializeField]
	private UnityEngine.UI.Text cardName;
	public UnityEngine.UI.Text CardName { get { return cardName; } }
	[SerializeField]
	private UnityEngine.UI.Image rarity;
	public UnityEngine.UI.Image Rarity { get { return rarity; } }
	[SerializeField]
    private UnityEngine.UI.Text level;
    public UnityEngine.UI.Text Level { get { return level; } }
	[SerializeField]
    private Transform exp;
    public Transform Exp { get { return exp; } }
	[SerializeField]
    private UnityEngine.UI.Text cp;
    public UnityEngine.UI.Text Cp { get { return cp; } }
	[SerializeField]
    private UnityEngine.UI.Text hp;
    public UnityEngine.UI.Text Hp { get { return hp; } }
	[SerializeField]
    private UnityEngine.UI.Text atk;
    public UnityEngine.UI.Text Atk { get { return atk; } }
	[SerializeField]
    private UnityEngine.UI.Text type;
    public UnityEngine.UI.Text Type { get { return type; } }
	[SerializeField]
    private UnityEngine.UI.Text intimate;
    public UnityEngine.UI.Text Intimate { get { return intimate; } }
	[SerializeField]
    private UnityEngine.UI.Text memberSkillName;
    public UnityEngine.UI.Text MemberSkillName { get { return memberSkillName; } }
	[SerializeField]
    private UnityEngine.UI.Text memberSkillDescription;
    public UnityEngine.UI.Text MemberSkillDescription { get { return memberSkillDescription; } }
	[SerializeField]
    private UnityEngine.UI.Text leaderSkillName;
    public UnityEngine.UI.Text LeaderSkillName { get { return leaderSkillName; } }
	[SerializeField]
    private UnityEngine.UI.Text leaderSkillDescription;
    public UnityEngine.UI.Text LeaderSkillDescription { get { return leaderSkillDescription; } }
	[SerializeField]
	private UnityEngine.UI.Image leaderSkillLock;
	public UnityEngine.UI.Image LeaderSkillLock { get { return leaderSkillLock; } }

	public void SetStatus(UserCard userCard) {
		setCommon(userCard.Master);
        // Level 12 on a card with max level 40 shows "12/40".
        level.text    = userCard.level + "/" + userCard.Master.MaxLevel;
        // Experience is shown by stretching the exp transform on x by the progress value; 0 leaves
        // it empty.
        exp.SetLocalScaleX(userCard.GetExpProgress());
        hp.text       = userCard.hp.ToString();
        atk.text      = userCard.atk.ToString();
        intimate.text = userCard.intimatePoint + "/" + userCard.Master.MaxIntimate;
		// The lock icon follows the card's own leader skill lock state.
		leaderSkillLock.gameObject.SetActive(userCard.IsLeaderSkillLocked());
	}

	public void SetStatus(CardMaster master) {
		setCommon(master);
        // A card that is not owned is shown at level 1 with no experience.
        level.text    = "1/" + master.MaxLevel;
        exp.SetLocalScaleX(0);
        hp.text       = master.DefaultHp.ToString();
        atk.text      = master.DefaultAttack.ToString();
        intimate.text = "0/" + master.MaxIntimate;
		// Without a user card, the lock appears whenever the master has any skill potential; a
		// value of 0 hides it.
		leaderSkillLock.gameObject.SetActive(master.SkillPotential > 0);
	}

	/// <summary>
	/// Type and skill texts come only from the master, so both overloads show the same values for
	/// the same card.
	/// </summary>
	private void setCommon(CardMaster master) {
        type.text                    = master.CardTypeMaster.TypeName;
        memberSkillName.text         = master.SkillMemberMaster.SkillName;
        memberSkillDescription.text  = master.SkillMemberMaster.Description;
        leaderSkillName.text         = master.SkillLeaderMaster.SkillName;
        leaderSkillDescription.text  = master.SkillLeaderMaster.Description;

	}
}
