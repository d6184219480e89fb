/*
 * Fills one leader skill row. The icon is always set; the texts are set only when cardId is
 * nonzero, otherwise they keep their earlier values.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiveSkillPopupItem : MonoBehaviour
{
    [SerializeField]
    private LiveStageIcon icon;

    [SerializeField]
    private Text cardName;

    [SerializeField]
    private Text skillName;

    [SerializeField]
    private Text description;

    public void SetData(ILiveStageLeader info, ChartType chartType)
    {
        icon.SetData(info, chartType);
        if(info.cardId != 0)
        {
            cardName.text = CardMaster.GetByPK(info.cardId).CardName;
            skillName.text = info.liveLeaderSkillName;
            description.text = info.liveLeaderSkillDescription;
        }
    }
}
