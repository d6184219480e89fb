/*
 * Option row holding a whole number from -99 to 99, changed one step at a time with minus and plus
 * buttons.
 */
using Donuts;
using System;
using UnityEngine;
using UnityEngine.UI;

public class OptionItemCalibration : OptionItem<int>
{
    private const int Limit = 99;

    [SerializeField]
    private CanvasButton minus, plus;
    [SerializeField]
    private Image valueFrame;
    [SerializeField]
    private Text valueText;

    private int v;

    public override int Value
    {
        get
        {
            return this.v;
        }
        set
        {
            // Clamping here bounds both taps and values set from outside. The text gets a plus
            // sign only above zero and at least two digits: 5 shows +05, -5 shows -05, 0 shows 00.
            this.v = Mathf.Clamp(value, -Limit, Limit);
            this.valueText.text = (this.v <= 0 ? string.Empty : "+") + this.v.ToString("00");
        }
    }

    protected override void initialize(TaskQueue task)
    {
        this.minus.SetType(CanvasButton.Type.Minus);
        this.minus.ButtonTapped += () =>
        {
            --this.Value;
        };

        this.plus.SetType(CanvasButton.Type.Plus);
        this.plus.ButtonTapped += () =>
        {
            ++this.Value;
        };
    }
}
