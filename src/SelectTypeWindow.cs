/*
 * Shows one clickable unit per card type and reports the chosen type through SelectType.
 * Initialize must run after the sprites are loaded. It starts at index 1, so slot 0 gets no
 * sprites and no click handler.
 */
using UnityEngine;
using System;
using UniRx;

public class SelectTypeWindow : MonoBehaviour
{
	[SerializeField]
	private TutorialTypeUnit[] typeUnits;

	public Action<CardType> SelectType;

	public void Initialize(SelectTypeManager.TypeSpriteHolder[] sprites)
	{
		for (int i = 1; i < sprites.Length; i++) {
			var unit = typeUnits[i];
			unit.SetSprites(sprites[i]);
			// Copied into a local so each click handler keeps its own type, not the shared loop
			// counter.
			var type = (CardType)i;

			unit.GetComponent<UnityEngine.UI.Button>().OnClickAsObservable().Subscribe(_ => {
				SelectType(type);
			}).AddTo(this);
		}
		Show();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
