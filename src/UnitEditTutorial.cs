using UnityEngine;
using System;

/// <summary>
/// On unit edit in the boss battle setup: the story, then auto edit, then the decision button.
/// Once the unit is saved the tutorial resumes from the step the server now holds.
/// </summary>
public class UnitEditTutorial : TutorialActionBase<UnitEditTutorial>
{
	private const int ScenarioId = 2;

	public CommandButton AutoEditButton;
	public CommandButton ComboButton;
	public CommandButton DecisionButton;

	public Action UnitEditCompleted = () => {};

	protected override void SetAction()
	{
		SceneLoaded = () => {
			// Only auto edit is open until it has been used, then only the decision button.
			ComboButton.IsEnabled = false;
			DecisionButton.IsEnabled = false;
			AutoEditButton.ButtonTapped += () => {
				AutoEditButton.IsEnabled = false;
				DecisionButton.IsEnabled = true;
				pointer.ShowForClickButton(DecisionButton.gameObject);
			};
			manager.PlayADV(ScenarioId, () => {
				pointer.ShowForClickButton(AutoEditButton.gameObject);
			});
		};

		UnitEditCompleted = () => {
			pointer.Hide();
			manager.StartTutorial();
		};
	}
}
