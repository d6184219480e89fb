/*
 * Option row whose value is a list of setup actions, each applied to the button at the same index.
 */
using Donuts;
using System;
using UnityEngine;

public class OptionItemSimpleButtons : OptionItem<Action<CanvasButton>[]>
{
    [SerializeField]
    private CanvasButton[] buttons;

    public override Action<CanvasButton>[] Value
    {
        get
        {
            // Nothing is stored, so reading always gives null.
            return null;
        }
        set
        {
            // The array must hold at least as many actions as there are buttons.
            for (int i = 0; i < this.buttons.Length; i++)
            {
                value[i](this.buttons[i]);
            }
        }
    }

    protected override void initialize(TaskQueue task)
    {
    }
}
