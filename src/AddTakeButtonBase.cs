/*
 * Adds hold-to-repeat behaviour to buttons and guarded changes to a long reactive property. The
 * one-step methods go through the virtual add and take methods, so subclass overrides also cover
 * single steps.
 */
using System;
using UniRx;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx.Triggers;

public class AddTakeButtonBase : MonoBehaviour
{
    private const long LongTapCommandTimeSpan = 50; // ms
    private const int LongTapCommandSkipTime = 4;

    protected void addLongTapEvent(Button button, Action action)
    {
        // Ticks come every 50 ms after a press. Skipping four puts the first action at about 250
        // ms. Pointer up ends the run, and Repeat re-arms it for the next press until this
        // component is destroyed.
        button.OnPointerDownAsObservable()
            .SelectMany(_ => Observable.Interval(TimeSpan.FromMilliseconds(LongTapCommandTimeSpan)))
            .Skip(LongTapCommandSkipTime)
            .TakeUntil(button.OnPointerUpAsObservable())
            .Repeat()
            .Subscribe(_ => action())
            .AddTo(this);
    }

    protected virtual void addValue(ReactiveProperty<long> prop, long value)
    {
        // Negative amounts are ignored rather than reversing the direction of the change.
        if (value < 0) return;
        prop.Value += value;
    }

    protected virtual void takeValue(ReactiveProperty<long> prop, long value)
    {
        if (value < 0) return;
        prop.Value -= value;
    }

    protected void increaseValue(ReactiveProperty<long> prop)
    {
        addValue(prop, 1);
    }

    protected void decreaseValue(ReactiveProperty<long> prop)
    {
        takeValue(prop, 1);
    }
}
