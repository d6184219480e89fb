using UnityEngine.UI;

/// <summary>
/// An input field that popups fill in code before the player edits it.
/// </summary>
public class InputFieldEvent : InputField
{
    public void Initialize(string text)
    {
        this.text = text;
    }
}
