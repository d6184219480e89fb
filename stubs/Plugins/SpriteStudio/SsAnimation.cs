// Stand-in for SpriteStudio 4's SsAnimation asset: no frame data, only its frame rate and last frame (made by tests or loaders).
using UnityEngine;

public class SsAnimation : Object
{
	public int FPS = 30;
	public int EndFrame;
}
