/*
 * Fills the skill detail part of a card. The member and leader skill names and descriptions come
 * from the card's master. The locked overlay is shown when card.IsLeaderSkillLocked() returns
 * true.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スキル詳細部の大枠
/// </summary>
public class PopupPartSkillDetail : MonoBehaviour
{

    [SerializeField]
    private Text skillName;
    [SerializeField]
    private Text skillDescription;

    [SerializeField]
    private Text leaderSkillName;
    [SerializeField]
    private Text leaderSkillDescription;
    [SerializeField]
    private GameObject leaderSkillLocked;
    
    /// <summary>
    /// 該当するカードのスキル詳細の表示
    /// </summary>
    /// <param name="card">カード</param>
    public void SetData(NetworkModel.UserCard card)
    {
        var memberSkill = card.Master.SkillMemberMaster;
        skillName.text = memberSkill.SkillName;
        skillDescription.text = memberSkill.Description;

        var leaderSkill = card.Master.SkillLeaderMaster;
        leaderSkillName.text = leaderSkill.SkillName;
        leaderSkillDescription.text = leaderSkill.Description;

        // The leader skill text is written even when locked; only the overlay marks it as
        // unavailable.
        leaderSkillLocked.SetActive(card.IsLeaderSkillLocked());
    }
}
