/*
 * Carousel node that shows a type name. Pickup calls the callback stored by Initialize, so
 * Initialize must run first. SetData also activates the node's game object.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using Object = UnityEngine.Object;
using Donuts;

public class TypeNode : CarouselNode
{
    [SerializeField]private Text typeName;
    private Action onPickupChange;

    public void Initialize(Action onPickupChange)
    {
        this.onPickupChange = onPickupChange;
    }

    public void SetData(string typeName)
    {
        gameObject.SetActive(true);
        this.typeName.text = typeName;
    }

    /// <summary>
    /// Nodeが選択されたときの処理
    /// </summary>
    public override void Pickup()
    {
        onPickupChange();
    }
}
