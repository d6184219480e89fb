/*
 * Applies one type holder's sprites to a selection unit. It uses CharacterImage, not MainImage,
 * for the main slot.
 */
using UnityEngine;

public class TutorialTypeUnit : MonoBehaviour
{
	[SerializeField]
	private UnityEngine.UI.Image mainSprite;
	[SerializeField]
	private UnityEngine.UI.Image background;
	[SerializeField]
	private UnityEngine.UI.Image typeIcon;

	public void SetSprites(SelectTypeManager.TypeSpriteHolder sprites)
	{
		mainSprite.sprite = sprites.CharacterImage;
		background.sprite = sprites.Background;
		typeIcon.sprite = sprites.TypeIcon;
	}
}
