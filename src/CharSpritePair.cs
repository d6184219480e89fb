/*
 * Serializable pair, set in the inspector, that gives ImageString the sprite to draw for one
 * character.
 */
using System;
using UnityEngine;

[Serializable]
public class CharSpritePair {
	public char Key;
	public Sprite Sprite;
}
