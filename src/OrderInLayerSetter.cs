/*
 * Gives each renderer or canvas a sorting order equal to its OrderInLayer base value plus the
 * number of objects already using that base. A static dictionary shared by all instances counts
 * live objects per base: Awake reads and increments it, and OnDestroy decrements it.
 */
using System.Collections.Generic;
using Donuts.Common;
using UnityEngine;


public class OrderInLayerSetter : MonoBehaviour
{
    private static Dictionary<OrderInLayer, int> countList = new Dictionary<OrderInLayer, int>();

    [SerializeField]
    private OrderInLayer orderInLayer;

    public OrderInLayer OrderInLayer
    {
        get { return orderInLayer; }
    }

    private void Awake()
    {
        if (!countList.ContainsKey(orderInLayer))
        {
            countList[orderInLayer] = 0;
        }

        // For example, with a base of 100 and two live objects already using it, this object gets
        // 102.
        var value = (int) orderInLayer + countList[orderInLayer];
        var renderer = GetComponent<Renderer>();
        if (renderer != null)
        {
            renderer.sortingOrder = value;
        }
        else
        {
            // Without a Renderer, the object must have a Canvas.
            GetComponent<Canvas>().sortingOrder = value;
        }

        countList[orderInLayer] += 1;
    }

    private void OnDestroy()
    {
        countList[orderInLayer] -= 1;
    }
}
