/*
 * Option row that picks one of several buttons, marking the choice by disabling it.
 */
using Donuts;
using System;
using UnityEngine;

public class OptionItemToggleButton : OptionItem<int>
{
    [SerializeField]
    private CanvasButton[] buttons;
    [SerializeField]
    private CanvasButton.Type[] buttonTypes;

    public override int Value
    {
        get
        {
            // The value is the index of the first disabled button.
            return this.buttons.FirstIndexOf(b => b.IsEnabled == false);
        }
        set
        {
            // All buttons are enabled before the chosen one is disabled, so one stays off; the
            // value must be a valid index.
            this.buttons.ForEach(b => b.Enable());
            this.buttons[value].Disable();
        }
    }

    protected override void initialize(TaskQueue task)
    {
        for (int i = 0; i < this.buttons.Length; i++)
        {
            // Copied per iteration so each tap handler keeps its own index.
            int j = i;
            this.buttons[i].SetType(this.buttonTypes[i]);
            this.buttons[i].ButtonTapped += () =>
            {
                this.Value = j;
            };
        }
    }
}
