/*
 * Draws one potential gauge, picking sprites by the potential's type id and sizing the bar.
 */
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

public class ItemProducePotentialGauge : MonoBehaviour
{
    [SerializeField] private Image gaugeBar;
    [SerializeField] private Image gaugeFrame;
    [SerializeField] private Image skillIcon;
    [SerializeField] private Image typeIcon;

    public void SetData(ItemProduceCardPotentialPanel cardPotentialPanel, Potential potentialData, CardMaster cardMaster)
    {
        int typeId = (int)potentialData.cardTypeId;

        // gaugeのスプライトを変化させる
        gaugeBar.sprite = cardPotentialPanel.GaugeBars[typeId];
        gaugeFrame.sprite = cardPotentialPanel.GaugeFrames[typeId];
        skillIcon.sprite = cardPotentialPanel.GaugeSkillPoints[typeId];
        typeIcon.sprite = cardPotentialPanel.GaugeTypePoints[typeId];
        // The type icon shows only when the master has a nonzero type potential.
        typeIcon.gameObject.SetActive(cardMaster.TypePotential != 0);

        // gauge(BarRect)のlocalScaleに潜在ユニットの現在値/潜在ユニットの最大値をかける（潜在ユニットの現在値が変化する時はこれを再度行う）
        gaugeBar.transform.SetLocalScaleX((float)potentialData.potential / cardMaster.SkillPotential);
    }
}
