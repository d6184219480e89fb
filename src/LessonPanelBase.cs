/*
 * Base for lesson panels: setTapAction stores the action, adds the tap sound, and adds a button
 * listener that invokes it.
 */
using Donuts;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LessonPanelBase : MonoBehaviour
{
    [SerializeField]
    protected Button button;

    [SerializeField]
    protected Image noCard;

    public Action TapAction { get; private set; }

    protected void setTapAction(Action action)
    {
        TapAction = action;

        button.AddTapSE();
        button.onClick.AddListener(() =>
        {
            action.Invoke();
        });
    }
}
