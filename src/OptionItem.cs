/*
 * Base for one row of the options screen: a label image plus a value of type T that each subclass
 * shows with its own controls. Both Initialize overloads queue the label load, let the subclass
 * wire its controls, then assign the starting value.
 */
using Donuts;
using UnityEngine;
using UnityEngine.UI;

public abstract class OptionItem<T> : MonoBehaviour
{
    [SerializeField]
    private Image label;

    public abstract T Value { get; set; }

    public void Initialize(TaskQueue task, SpriteID labelId, T value)
    {
        task.EnqueueLoadSprite(labelId, (s) =>
        {
            this.label.sprite = s;
            this.label.SetNativeSize();
        });

        this.initialize(task);
        this.Value = value;
    }

    public void Initialize(TaskQueue task, string fileName, T value)
    {
        task.EnqueueLoadTexture(fileName, (tex) =>
        {
            this.label.sprite = tex.ToSprite();
            this.label.SetNativeSize();
        });

        this.initialize(task);
        this.Value = value;
    }

    protected abstract void initialize(TaskQueue task);
}
