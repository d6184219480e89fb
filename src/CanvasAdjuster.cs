/*
 * Widens the canvas to match the screen aspect at its current height, e.g. height 640 at 16:9
 * gives about 1138. Screens narrower than 3:2 instead get a fixed 960 by 640.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class CanvasAdjuster : MonoBehaviour
{
    private void Awake()
    {
        var rectTransform = GetComponent<RectTransform>();
        var size = rectTransform.sizeDelta;
        size.x = size.y * ScreenManager.GetAspectRatio();
        if (ScreenManager.NeedMask())
        {
            var standardResolution = ScreenManager.StandardResolution;
            size.x = standardResolution.x;
            size.y = (size.x / standardResolution.x) * standardResolution.y;
        }			
        rectTransform.sizeDelta = size;
    }
}
