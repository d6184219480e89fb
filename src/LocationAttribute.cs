using System;

/// <summary>
/// Gives an enum value (an icon) its position on screen.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class LocationAttribute : Attribute
{
    public int X { get; private set; }
    public int Y { get; private set; }

    public LocationAttribute(int x, int y)
    {
        X = x;
        Y = y;
    }
}
