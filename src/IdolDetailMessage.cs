/*
 * Holds the card message text that IdolDetailPopupManager fills.
 */
using UnityEngine;

public class IdolDetailMessage : MonoBehaviour {
	public UnityEngine.UI.Text Message;
}
