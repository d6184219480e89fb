/*
 * Binds a StatusModel to the stamina and charisma rows and the remaining-point text, and queues
 * loading of the three frame sprites on the caller's task. Each row receives the model for its
 * display, and the model's increment, decrement and allocate-all methods as its button actions.
 */
using System;
using UnityEngine;

using UniRx;
using Donuts.Common;
using Donuts.Network;
using UnityEngine.UI;


public class StatusAllocatePanel : MonoBehaviour
{
	[SerializeField]
	Image statusFrame;
	[SerializeField]
	Image staminaFrame;
	[SerializeField]
	Image charismaFrame;
	[SerializeField]
	Text point;
	[SerializeField] 
	StaminaAllocatePanel staminaAllocatePanel;
	[SerializeField]
	CharismaAllocatePanel charismaAllocatePanel;
	private StatusModel model;

	public void Initialize(TaskQueue task,StatusModel sModel){
		this.model = sModel;
		task.EnqueueLoadSprite (SpriteID.StatusPointFrame, s=>statusFrame.sprite = s);
		task.EnqueueLoadSprite (SpriteID.StaminaAllocateFrame, s=>staminaFrame.sprite = s);
		task.EnqueueLoadSprite (SpriteID.CharismaAllocateFrame, s=>charismaFrame.sprite = s);

		staminaAllocatePanel.SetModel (model);
		staminaAllocatePanel.InitializeButtonAction (
			model.IncrementStamina,
			model.DecrementStamina,
			model.AllocateAllStamina
		);
		
		charismaAllocatePanel.SetModel (model);
		charismaAllocatePanel.InitializeButtonAction (
			model.IncrementCharisma,
			model.DecrementCharisma,
			model.AllocateAllCharisma
		);
		// AddTo(this) ends the subscription along with this component, as in the row panels.
		model.Point.Subscribe (p => point.text = p.ToString ()).AddTo(this);
	}
}
