/*
 * Fills the skill detail area for one potential. The card master comes from the user card's
 * potential for the given card type and supplies the type name, the leader skill name and its
 * description. The gauge gets the panel, the potential data and that master. onFinish is called
 * right away, since nothing here waits on a download.
 */
using NetworkModel;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupItemProduceSkillDetail : MonoBehaviour
{
    //カードのスキルタイプ
    [SerializeField]
    private Text typeNameText;

    //カードスキル名
    [SerializeField]
    private Text skillText;

    //カードスキルの説明文
    [SerializeField]
    private Text infoText;

    //カードスキルのポテンシャルゲージ
    [SerializeField]
    private ItemProducePotentialGauge gauge;

    //カードスキル詳細の部分の各データをセットする
    public void SetData(ItemProduceCardPotentialPanel cardPotentialPanel,
        UserCard card, Potential potentialData, Action onFinish)
    {
        CardMaster cardMaster = card.GetPotentialCard(potentialData.cardTypeId);
        typeNameText.text = cardMaster.CardTypeMaster.TypeName;
        skillText.text = cardMaster.SkillLeaderMaster.SkillName;
        infoText.text = cardMaster.SkillLeaderMaster.Description;
        gauge.SetData(cardPotentialPanel, potentialData, cardMaster);
        onFinish();
    }
}
