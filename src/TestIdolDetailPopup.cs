/*
 * On start, creates an idol detail popup with the Light alpha type and shows it.
 */
using Donuts.Common;
using UnityEngine;

public class TestIdolDetailPopup : MonoBehaviour
{
    void Start()
    {
        IdolDetailPopup.CreateInstance(obj =>
        {
            obj.Show();
        }, PopUpAlphaType.Light);
    }
}
