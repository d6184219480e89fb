/*
 * Provides screen metrics in landscape terms and interpolates layout values between the 3:2 and
 * 16:9 designs; screens below 3:2 are treated as needing a mask. Width, height and resolution are
 * computed on first use and cached for the rest of the run.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class ScreenManager
{
    public const float WideAspectRatio = 16f / 9f;
    public const float StandardAspectRatio = 960f / 640f;
    public const float IPadAspectRatio = 1024f / 768f;
    public static readonly Vector2 WideResolution = new Vector2(1136, 640);
    public static readonly Vector2 StandardResolution = new Vector2(960, 640);

    private static int width = 0;
    public static int Width
    {
        get
        {
            // Taking the larger side as width keeps the values landscape whatever the orientation
            // at first read; 0 marks not yet computed.
            if (width == 0) width = Mathf.Max(Screen.width, Screen.height);
            return width;
        }
    }
    private static int height = 0;
    public static int Height
    {
        get
        {
            if (height == 0) height = Mathf.Min(Screen.width, Screen.height);
            return height;
        }
    }
    private static Vector2 currentResolution;
    public static Vector2 CurrentResolution
    {
        get
        {
            if (currentResolution.y == 0)
            {
                var x = GetFloatFilteredByAspectRatio(StandardResolution.x, WideResolution.x);
                currentResolution = new Vector2(x, StandardResolution.y);
            }
            return currentResolution;
        }
    }
    public static bool NeedMask()
    {
        return GetAspectRatio() < StandardAspectRatio;
    }
    public static float GetAspectRatio()
    {
        return (float)Width / (float)Height;
    }
    public static float GetFloatFilteredByAspectRatio(float standardValue, float wideValue)
    {
        // ratio runs from 0 at 16:9 to 1 at 3:2, clamped outside that range. Flipping it when the
        // standard value is smaller yields standardValue at 3:2 and wideValue at 16:9. For 960 and
        // 1136, an aspect of about 1.64 gives 1048.
        var ratio = Mathf.InverseLerp(WideAspectRatio, StandardAspectRatio, GetAspectRatio());
        var min = Mathf.Min(standardValue, wideValue);
        var max = Mathf.Max(standardValue, wideValue);
        ratio = standardValue > wideValue ? ratio : 1 - ratio;
        return Mathf.Lerp(min, max, ratio);
    }

    public static float GetSsPositionX()
    {
        var aspect = NeedMask() ? StandardAspectRatio : GetAspectRatio();
        // The aspect is held at 3:2 or above, so 3:2 gives about -0.278 times 320, roughly -89,
        // and 16:9 gives 0.
        var diff = aspect - WideAspectRatio;
        return diff * WideResolution.y / 2;
    }
}
