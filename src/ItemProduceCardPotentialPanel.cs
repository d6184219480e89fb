/*
 * Shows a card's name, stats and potential gauges, one slot per potential that matches a card type
 * in its potential group. UpdateInfo stores the card and rebuilds the slots through
 * SetPotentialDatas; the skill button opens a popup listing whatever potentials the last rebuild
 * collected, so Initialize must wire the button before any update.
 */
using System;
using System.Collections.Generic;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;
public class ItemProduceCardPotentialPanel : MonoBehaviour
{
    [SerializeField] Text cardName;
    [SerializeField] Text level;
    [SerializeField] Text hp;
    [SerializeField] Text atk;
    [SerializeField] Text[] typeName;
    [SerializeField] ItemProducePotentialGauge[] gauge;
    [SerializeField] CanvasButton skillButton;
    [SerializeField] Image typeSelectMark;

    public Sprite[] GaugeBars;
    public Sprite[] GaugeFrames;
    public Sprite[] GaugeTypePoints;
    public Sprite[] GaugeSkillPoints;
    private UserCard card;
    /// <summary>
    /// X positions for the selection mark, one per slot index, so at most three slots can be
    /// marked.
    /// </summary>
    private readonly float[] MarkPosition = new float[] { -417f, -153f, 111f };
    /// <summary>
    /// Rebuilt on each SetPotentialDatas call and read by the skill detail popup when the button is
    /// tapped.
    /// </summary>
    private List<Potential> potentialList = new List<Potential>();

    public void Initialize()
    {
        skillButton.SetType(CanvasButton.Type.SkillDetail);
        skillButton.ButtonTapped += delegate ()
        {
            BasePopUp<SimplePopup>.CreateInstance((SimplePopup popup) =>
            {
                foreach (var p in potentialList)
                {
                    popup.AddItemProduceSkillDetailArea(this, card, p);
                }
            }, PopUpAlphaType.Light);
        };
        // Starts with every slot hidden until a card is set.
        hideAllPotentialInfo();
    }

    public void UpdateInfo(UserCard card)
    {
        this.card = card;
        this.cardName.text = card.Master.CardName;
        this.level.text = card.level + "/" + card.Master.MaxLevel;
        this.hp.text = card.hp.ToString();
        this.atk.text = card.atk.ToString();

        SetPotentialDatas(card);
    }

    /// <summary>
    /// Hides all slots, then fills them in order: for each master sharing the card's potential
    /// group, every potential with that master's type takes the next slot. The mark is moved to the
    /// slot of the card's current potential; typeName, gauge and MarkPosition must all have an
    /// entry for every slot filled.
    /// </summary>
    public void SetPotentialDatas(UserCard card)
    {
        hideAllPotentialInfo();
        var masters = MasterBase<CardMaster>.FindAll(m => m.PotentialGroup == card.Potential.potentialGroup);
        int idx = 0;

        potentialList.Clear();

        foreach (var master in masters)
        {
            foreach (var potential in card.Potential.potentialList)
            {
                if (potential.cardTypeId != master.CardTypeId) continue;

                typeName[idx].gameObject.SetActive(true);
                gauge[idx].gameObject.SetActive(true);
                typeSelectMark.gameObject.SetActive(true);
                typeName[idx].text = master.CardTypeMaster.TypeName;

                gauge[idx].SetData(this, potential, master);
                if (potential.cardTypeId == card.CurrentPotential.cardTypeId)
                {
                    typeSelectMark.transform.SetPositionX(MarkPosition[idx]);
                }
                potentialList.Add(potential);
                idx++;
            }
        }
    }

    private void hideAllPotentialInfo()
    {
        // Loops by typeName's length, so gauge needs at least as many entries.
        for (int i = 0; i < typeName.Length; i++)
        {
            typeName[i].gameObject.SetActive(false);
            gauge[i].gameObject.SetActive(false);
        }
        typeSelectMark.gameObject.SetActive(false);
    }
}
