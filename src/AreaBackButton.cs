/*
 * Loads the back-button label sprite asynchronously and applies it to the image at native size.
 */
using Donuts;
using UnityEngine;
using UnityEngine.UI;

public class AreaBackButton : MonoBehaviour
{
	[SerializeField]
	private Image back;

	public void SetImage()
	{
		ResourceManager.Instance.LoadSprite(SpriteID.ButtonLabelBack, delegate (Sprite sprNormal)
		{
			back.sprite = sprNormal;
			back.SetNativeSize();
		});
	}
}
