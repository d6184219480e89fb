/*
 * Shows the pending charisma allocation and the resulting max charisma in blue. It enables plus
 * and allocate-all only while points remain and base charisma plus the allocation stays under 999.
 */
using System;
using UnityEngine;

using UniRx;
using UnityEngine.UI;


public class CharismaAllocatePanel : PointAllocatePanelBase
{
	private StatusModel statusModel;

	public void SetModel (StatusModel model)
	{
		// Assigned before subscribing because a UniRx ReactiveProperty emits its current value on
		// subscribe, and both handlers call isMaxPoint at once.
		statusModel = model;
		model.Point.Subscribe ( p => {
			plusButton.IsEnabled = p > 0 && !isMaxPoint();
			allocateAllButton.IsEnabled = p > 0 && !isMaxPoint();
		}).AddTo (this);
		
		model.Charisma.Subscribe (s => {
			minusButton.IsEnabled = s > 0;
			addText.text = s.ToString ();
			var existing = !isMaxPoint() && model.Point.Value > 0;
			plusButton.IsEnabled = existing;
			allocateAllButton.IsEnabled = existing;
			resultText.text = string.Format ("<color=blue>{0}</color>", Player.Instance.UserStatus.maxCharisma + s);
		}).AddTo(this);
	}

	private bool isMaxPoint(){
	   return Player.Instance.UserStatus.maxCharisma + statusModel.Charisma.Value >= 999L;
	}
}
