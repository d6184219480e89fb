/*
 * Guides the status-allocation step. The arrow first points at allocate-all, then at the decision
 * button once everything is allocated. While the confirm window is open, the arrow sits at a fixed
 * spot. On confirmation, it loads the second scout spot.
 */
using UnityEngine;
using System;

public class StatusAllocationTutorial : TutorialActionBase<StatusAllocationTutorial>
{
	public GameObject DecisionButton;
	[SerializeField]
	private GameObject allocateAllButton;

	public Action AllStatusAllocated = () => {};
	public Action StatusNotAllocated = () => {};
	public Action ShowConfirmWindow = () => {};
	public Action HideConfirmWindow = () => {};
	public Action StatusAllocated = () => {};

	readonly ScoutLoadParameter NextSceneParam = new ScoutLoadParameter(10001, 1);
	readonly Vector2 ConfirmWindowArrowPosition = new Vector2(-148, -50);

	protected override void SetAction()
	{
		SceneLoaded = () => {
			manager.PlayADV(() => {
				// After the story, the allocate-all hint is shown first.
				StatusNotAllocated();
			});
			InputBlocker.Instance.Release();
		};

		AllStatusAllocated = () => {
			pointer.ShowForClickButton(DecisionButton);
		};

		StatusNotAllocated = () => {
			pointer.ShowForClickButton(allocateAllButton);
		};

		ShowConfirmWindow = () => {
			pointer.Show(ConfirmWindowArrowPosition);
		};

		HideConfirmWindow = () => {
			// Closing the confirm window returns the arrow to the decision button.
			AllStatusAllocated();
		};

		StatusAllocated = () => {
			SceneManager.Instance.LoadScene(Scene.Scout, NextSceneParam);
			InputBlocker.Instance.Release();
			pointer.Hide();
		};
	}
}
