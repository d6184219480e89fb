/*
 * Option row with On and Off buttons, where true means the On button is disabled and the Off
 * button enabled.
 */
using Donuts;
using System;
using UnityEngine;

public class OptionItemOnOff : OptionItem<bool>
{
    [SerializeField]
    private CanvasButton buttonOn, buttonOff;

    public override bool Value
    {
        get
        {
            // Reads the Off button, since the setter keeps it enabled exactly when the value is
            // true.
            return this.buttonOff.IsEnabled;
        }
        set
        {
            this.buttonOn.IsEnabled = !value;
            this.buttonOff.IsEnabled = value;
        }
    }

    protected override void initialize(TaskQueue task)
    {
        this.buttonOn.SetType(CanvasButton.Type.On);
        this.buttonOff.SetType(CanvasButton.Type.Off);

        // Tapping a button disables it, marking it as the current choice.
        this.buttonOn.ButtonTapped += () =>
        {
            this.Value = true;
        };

        this.buttonOff.ButtonTapped += () =>
        {
            this.Value = false;
        };
    }
}
