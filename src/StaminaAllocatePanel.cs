/*
 * Shows the pending stamina allocation and the resulting max stamina in orange. It enables plus
 * and allocate-all only while points remain and maxStamina plus the allocation stays under 999.
 */
using System;
using UnityEngine;

using UniRx;
using UnityEngine.UI;


public class StaminaAllocatePanel : PointAllocatePanelBase
{
	private StatusModel statusModel;
	public void SetModel (StatusModel model)
	{
		// Must be set before the subscriptions, whose handlers run at once with the current values
		// and read it through isMaxPoint.
		statusModel = model;
		model.Point.Subscribe ( p => {
			plusButton.IsEnabled = p > 0 && !isMaxPoint();
			allocateAllButton.IsEnabled = p > 0 && !isMaxPoint();
		}).AddTo (this);
		
		model.Stamina.Subscribe (s => {
			minusButton.IsEnabled = s > 0;
			addText.text = s.ToString ();
			resultText.text = string.Format ("<color=orange>{0}</color>", Player.Instance.UserStatus.maxStamina + s);
			var existing = !isMaxPoint() && model.Point.Value > 0;
			plusButton.IsEnabled = existing;
			allocateAllButton.IsEnabled = existing;
		}).AddTo(this);
	}
	private bool isMaxPoint(){
	   return Player.Instance.UserStatus.maxStamina + statusModel.Stamina.Value >= 999L;
	}
}
