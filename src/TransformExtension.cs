using UnityEngine;

/// <summary>
/// Set* replaces one component and keeps the others; Add* adds to it.
/// </summary>
public static class TransformExtension
{
    public static void SetPosition(this Transform t, float x, float y)
    {
        // Only world x and y change; z keeps its current world value.
        t.position = new Vector3(x, y, t.position.z);
    }

    public static void SetPositionX(this Transform t, float x)
    {
        var p = t.position;
        t.position = new Vector3(x, p.y, p.z);
    }

    public static void SetPositionY(this Transform t, float y)
    {
        var p = t.position;
        t.position = new Vector3(p.x, y, p.z);
    }

    public static void AddPosition(this Transform t, float x, float y)
    {
        var p = t.position;
        t.position = new Vector3(p.x + x, p.y + y, p.z);
    }

    public static void AddPositionX(this Transform t, float x)
    {
        // Offsets along world axes, so under a rotated or scaled parent the local change is not on
        // x alone.
        t.AddPosition(x, 0f);
    }

    public static void AddPositionY(this Transform t, float y)
    {
        t.AddPosition(0f, y);
    }

    public static void AddPositionZ(this Transform t, float z)
    {
        var p = t.position;
        t.position = new Vector3(p.x, p.y, p.z + z);
    }

    public static void SetLocalPosition(this Transform t, float x, float y)
    {
        t.localPosition = new Vector3(x, y, t.localPosition.z);
    }

    public static void SetLocalPositionX(this Transform t, float x)
    {
        var p = t.localPosition;
        t.localPosition = new Vector3(x, p.y, p.z);
    }

    public static void SetLocalPositionY(this Transform t, float y)
    {
        var p = t.localPosition;
        t.localPosition = new Vector3(p.x, y, p.z);
    }

    public static void SetLocalPositionZ(this Transform t, float z)
    {
        var p = t.localPosition;
        t.localPosition = new Vector3(p.x, p.y, z);
    }

    /// <summary>
    /// Unlike AddPosition this takes z too; the X and Y helpers below pass 0 for the other two.
    /// </summary>
    public static void AddLocalPosition(this Transform t, float x, float y, float z)
    {
        var p = t.localPosition;
        t.localPosition = new Vector3(p.x + x, p.y + y, p.z + z);
    }

    public static void AddLocalPositionX(this Transform t, float x)
    {
        t.AddLocalPosition(x, 0f, 0f);
    }

    public static void AddLocalPositionY(this Transform t, float y)
    {
        t.AddLocalPosition(0f, y, 0f);
    }

    public static void SetLocalScale(this Transform t, float scale)
    {
        // One value for every axis: SetLocalScale(2) gives (2, 2, 2), z included.
        t.localScale = new Vector3(scale, scale, scale);
    }

    public static void SetLocalScale(this Transform t, float x, float y, float z)
    {
        t.localScale = new Vector3(x, y, z);
    }

    public static void SetLocalScaleX(this Transform t, float x)
    {
        var s = t.localScale;
        t.localScale = new Vector3(x, s.y, s.z);
    }

    public static void SetLocalScaleY(this Transform t, float y)
    {
        var s = t.localScale;
        t.localScale = new Vector3(s.x, y, s.z);
    }

    public static void AddLocalScale(this Transform t, float x, float y)
    {
        var s = t.localScale;
        // Z is left out: (1, 1, 1) plus (0.5, -0.2) gives (1.5, 0.8, 1). Nothing stops a sum from
        // reaching zero or going negative.
        t.localScale = new Vector3(s.x + x, s.y + y, s.z);
    }

    public static void AddEulerAnglesZ(this Transform t, float z)
    {
        // Multiplying on the right turns about the object's own z axis after its current rotation;
        // four calls with 90 bring it back.
        t.localRotation = t.localRotation * Quaternion.AngleAxis(z, Vector3.forward);
    }

    public static void SetSizeDeltaX(this RectTransform t, float x)
    {
        // sizeDelta equals the size only when the anchors meet; with stretched anchors it is added
        // to the gap between them.
        t.sizeDelta = new Vector2(x, t.sizeDelta.y);
    }

    public static void SetSizeDeltaY(this RectTransform t, float y)
    {
        t.sizeDelta = new Vector2(t.sizeDelta.x, y);
    }
}
