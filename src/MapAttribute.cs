using System;

/// <summary>
/// Tags an enum value with its resource name; an empty name with isNone marks the value that loads nothing.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class MapAttribute : Attribute
{
    public string Value { get; private set; }
    public bool IsNone { get; private set; }

    public MapAttribute(string value, bool isNone = false)
    {
        Value = value;
        IsNone = isNone;
    }
}
