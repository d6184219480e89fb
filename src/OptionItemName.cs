/*
 * Option row for editing a name of up to 12 characters, where the shown text is the value itself.
 * The change button opens an input popup, and deciding opens a confirmation popup. Yes stores the
 * entered name. No reopens the input popup holding that name, so the player can go back and forth
 * until they confirm or cancel.
 */
using Donuts;
using System;
using UnityEngine;
using UnityEngine.UI;

public class OptionItemName : OptionItem<string>
{
    private const int MaxLength = 12;

    [SerializeField]
    private Image textArea;
    [SerializeField]
    private Text text;
    [SerializeField]
    private CanvasButton button;
    [SerializeField]
    private Sprite popupTitle;

    public override string Value
    {
        get
        {
            // The value lives only in the Text component, so reading it returns whatever is
            // displayed.
            return this.text.text;
        }
        set
        {
            this.text.text = value;
        }
    }

    protected override void initialize(TaskQueue task)
    {
        task.EnqueueLoadSprite(SpriteID.OptionTextArea, (s) =>
        {
            this.textArea.sprite = s;
        });

        this.button.SetType(CanvasButton.Type.Change);
        this.button.ButtonTapped += () =>
        {
            this.createChangePopup(this.Value);
        };
    }

    /// <summary>
    /// 名前変更ポップアップ
    /// </summary>
    /// <param name="name">初回は現在の値、後はキャンセルした時に前回入力したものを渡す</param>
    private void createChangePopup(string name)
    {
        BasePopUp<SimplePopup>.CreateInstance((popup) =>
        {
            popup.AddTitle(this.popupTitle);
            popup.AddTopInformation(MessageID.OptionChangeName);
            popup.AddInputField(name, true, MaxLength);
            popup.AddBottomInformation(MessageID.OptionChangeNameWarning, TextAnchor.MiddleCenter);
            // Cancel has no callback, so it only closes the popup and leaves the value unchanged.
            popup.AddButton(CanvasButton.Type.Decide, () =>
            {
                this.createConfirmPopup(popup.InputTexts[0]);
            }, CanvasButton.Type.Cancel);
        }, PopUpAlphaType.Light);
    }

    /// <summary>
    /// 名前変更確認ポップアップ
    /// </summary>
    /// <param name="name">入力した名前</param>
    private void createConfirmPopup(string name)
    {
        BasePopUp<SimplePopup>.CreateInstance((popup) =>
        {
            popup.AddTitle(null);
            popup.AddTopInformation(MessageID.OptionChangeNameConfirm);
            // The entered name is shown again with the same length limit.
            popup.AddInputField(name, false, MaxLength);
            popup.AddBottomInformation(MessageID.OptionChangeNameWarning, TextAnchor.MiddleCenter);
            popup.AddButton(CanvasButton.Type.Yes, () =>
            {
                // Only this Yes path writes the new name.
                this.Value = popup.InputTexts[0];
            }, CanvasButton.Type.No, () =>
            {
                this.createChangePopup(popup.InputTexts[0]);
            });
        }, PopUpAlphaType.Light);
    }
}
