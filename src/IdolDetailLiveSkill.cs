/*
 * Holds the text fields for a card's live member and leader skill names and descriptions.
 */
using UnityEngine;

public class IdolDetailLiveSkill : MonoBehaviour {
	public UnityEngine.UI.Text LiveMemberSkillName;
	public UnityEngine.UI.Text LiveMemberSkillDescription;
	public UnityEngine.UI.Text LiveLeaderSkillName;
	public UnityEngine.UI.Text LiveLeaderSkillDescription;
}
