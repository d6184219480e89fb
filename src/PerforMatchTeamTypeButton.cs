/*
 * Represents one team-type button. A tap plays a sound and opens a confirmation popup naming the
 * type from CardTypeMaster. Yes passes the stored type to the callback, and No closes with no
 * action given.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Donuts;

public class PerforMatchTeamTypeButton : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private Button button;
    private CardType teamType;

    public void Initialize(TaskQueue task, CardType teamType, Action<CardType> callback)
    {
        this.teamType = teamType;
        button.AddTapSE();
        button.onClick.AddListener(() =>
        {
            //確認ポップアップ飛ばす
            BasePopUp<SimplePopup>.CreateInstance((popup) =>
            {
                var m = CardTypeMaster.GetByPK((int)teamType);
                popup.AddTopInformation(m.TypeName + "チームに参加します。\nよろしいですか？", HelpID.None);
                // Uses the stored field, which holds the same value as the parameter.
                popup.AddButton(CanvasButton.Type.Yes, () => callback(this.teamType), CanvasButton.Type.No);
            }, PopUpAlphaType.Light);
        });
    }

}
