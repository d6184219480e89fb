/*
 * Holds hooks that the scout scene calls at key moments. Outside the tutorial they stay no-ops.
 * Inside it, SetAction replaces each hook so the story for the current TutorialKind plays, and the
 * pointer shows where to tap next. CanScout lets the scene block scouting during the spot-clear
 * steps.
 */
using UnityEngine;
using System;

public class ScoutTutorialManager : TutorialActionBase<ScoutTutorialManager>
{
	[SerializeField]
	private GameObject nextButton;

	/// <summary>
	/// Every hook starts as an empty delegate, so callers can invoke it without a null check
	/// whether or not SetAction ran.
	/// </summary>
	public Action SceneFadeIn = () => {};
	public Action ScoutChecked = () => {};
	public Action CardDrop = () => {};
	public Action ItemDrop = () => {};
	public Action ActionItemDrop = () => {};
	public Action ActionItemGet = () => {};
	public Action SpotClear = () => {};
	public Action MoveToNextSpot = () => {};

	protected override void SetAction()
	{
		SceneLoaded = () => {
			// Both status-allocation kinds open the allocation sub-scene on top of the scout scene
			// instead of playing a story here.
			if (manager.kind == TutorialKind.StatusAllocation || manager.kind == TutorialKind.StatusAllocationPre) {
				SceneManager.Instance.LoadSubScene(SubScene.StatusAllocation);
			 }
		};

		SceneFadeIn = () => {
			switch (manager.kind) {
			case TutorialKind.ScoutStart:
				// During ScoutStart the arrow points at this component's own object once the story
				// ends.
				manager.PlayADV(() => pointer.ShowForClickButton(gameObject));
				break;
			case TutorialKind.ScoutSpotClear1:
			case TutorialKind.ScoutSpotClear2:
				manager.PlayADV(() => pointer.ShowForClickButton(nextButton));
				break;
			}
		};

		ScoutChecked = () => {
			switch (manager.kind) {
			case TutorialKind.ScoutStart:
			case TutorialKind.ScoutCheckFirst:
				manager.PlayADV();
				break;
			}
		};

		CardDrop = () => {
			switch (manager.kind) {
			case TutorialKind.ScoutCardDrop1:
				manager.PlayADV();
				break;
			}
		};

		ItemDrop = () => {
			switch (manager.kind) {
			case TutorialKind.ScoutCorrectItem:
				manager.PlayADV();
				break;
			}
		};

		ActionItemDrop = () => {
			switch (manager.kind) {
			case TutorialKind.ScoutActionIcon:
				manager.PlayADV();
				break;
			}
		};

		// This plays the current step's story only during the action-icon step.
		ActionItemGet = () => {
			switch (manager.kind) {
			case TutorialKind.ScoutActionIcon:
				manager.PlayADV();
				break;
			}
		};

		SpotClear = () => {
			switch (manager.kind) {
			case TutorialKind.ScoutSpotClear1:
			case TutorialKind.ScoutSpotClear2:
				manager.PlayADV(() => pointer.ShowForClickButton(nextButton));
				break;
			}
		};

		// Leaving a spot only hides the arrow, for every tutorial kind.
		MoveToNextSpot = () => {
			pointer.Hide();
		};
	}

	/// <summary>
	/// Returns false only in ScoutSpotClear1 and ScoutSpotClear2, while the player is meant to
	/// press the next button. For example, in ScoutStart it returns true.
	/// </summary>
	public bool CanScout()
	{
		return !((manager.kind == TutorialKind.ScoutSpotClear1) || (manager.kind == TutorialKind.ScoutSpotClear2));
	}
}
