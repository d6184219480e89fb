// Stand-in for SpriteStudio 4's SsPart: one part of a sprite, its image, source rectangle, visibility and alpha kept as plain values.
using UnityEngine;

public class SsPart
{
	public readonly int Index;
	public readonly string Name;
	public Texture Texture;
	public Rect PictArea;
	public bool? Shown;
	public float Alpha = 1f;

	public SsPart(int index, string name)
	{
		Index = index;
		Name = name;
	}

	public void ForceShow(bool v)
	{
		Shown = v;
	}

	public void ForceAlpha(float v)
	{
		Alpha = v;
	}
}
