using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Donuts;

public class ButtonWithEvent : Button
{
    public Vector3 PressedPosition { get; private set; }

    /// <summary>
    /// Replaces the base click handling and records where the press started, in world space, before
    /// the listeners run.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        PressedPosition = GameUtility.ConvertScreenPosToWorldPos(eventData.pressPosition);
        onClick.Invoke();
    }
}
