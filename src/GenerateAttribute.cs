using System;

/// <summary>
/// Marks whether an enum is written by the generator (false: kept by hand).
/// </summary>
[AttributeUsage(AttributeTargets.Enum)]
public class GenerateAttribute : Attribute
{
    public bool Generate { get; private set; }

    public GenerateAttribute(bool generate)
    {
        Generate = generate;
    }
}
