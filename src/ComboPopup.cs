/*
 * Opens the combo popup, which is shown only after the combo manager's setup tasks on the shared
 * queue have run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComboPopup : BasePopUp<ComboPopup> {
	public void SetData(List<NetworkModel.UserCard> userCards) {
		var queue = new TaskQueue();
		main.GetComponent<UnitEditComboManager>().SetData(queue, userCards);
		setCloseButton(true);
		queue.Enqueue(() => {
			ShowImmediately();
			this.StartChildTween();
		});
		queue.Start();
	}
}
