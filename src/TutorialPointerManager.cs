/*
 * Shows a bobbing arrow at a screen position, or just above a button. The arrow texture is loaded
 * on the first Show.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class TutorialPointerManager : Donuts.Common.SingletonMonoBehaviour<TutorialPointerManager>
{
	[SerializeField]
	private uTweenPosition tween;

	private bool initialized = false;
	readonly Vector3 MoveDistance = new Vector3(0, -10, 0);
	readonly Vector3 ButtonArrowDistance = Vector3.up * 75;

	public void Show(Vector2 pos)
	{
		if (!initialized) {
			ResourceManager.Instance.LoadTexture("tutorial_arrow.png", t => {
				tween.GetComponent<RawImage>().texture = t;
			});
			// The flag is set right away, so a second Show before the texture arrives does not
			// start another load.
			initialized = true;
		}

		tween.from = pos;
		// The arrow moves between pos and 10 units lower.
		tween.to = (Vector3)pos + MoveDistance;
		tween.Play(PlayDirection.Forward);
		tween.gameObject.SetActive(true);
	}

	public void ShowForClickButton(GameObject button)
	{
		// Places the arrow 75 units above the button's position.
		Show(button.transform.position + ButtonArrowDistance);
	}

	public void Hide()
	{
		tween.gameObject.SetActive(false);
	}
}
