/*
 * Plays the button-tap sound effect each time a pointer is released over this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OptionSEChecker : MonoBehaviour, IPointerUpHandler {
	public void OnPointerUp(PointerEventData eventData) {
		SoundManager.Instance.PlaySE(SE.ButtonTap, false);
	}
}
