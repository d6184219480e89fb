using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Donuts;

public class ButtonWithEvent : Button
{
    public Vector3 PressedPosition { get; private set; }

    /// <summary>
    /// Records where the press started, in world space, before the base click handling runs
    /// the listeners.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        PressedPosition = GameUtility.ConvertScreenPosToWorldPos(eventData.pressPosition);
        base.OnPointerClick(eventData);
    }
}
