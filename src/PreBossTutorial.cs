/*
 * Guides the pre-boss screen. In BattlePre only unit editing is enabled and pointed at. In
 * BattlePre2 only the battle start button is. The unit select button stays disabled in both.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreBossTutorial : TutorialActionBase<PreBossTutorial>
{
	[SerializeField]
	private Button selectUnitButton;
	public CommandButton UnitEditButton;
	public CommandButton BattleStartButton;

	protected override void SetAction()
	{
		SceneLoaded = () => {
			selectUnitButton.interactable = false;
			UnitEditButton.IsEnabled = false;
			manager.PlayADV(() => {
				BattleStartButton.IsEnabled = (manager.kind == TutorialKind.BattlePre2);
				UnitEditButton.IsEnabled = (manager.kind == TutorialKind.BattlePre);
				var button = (manager.kind == TutorialKind.BattlePre) ? UnitEditButton : BattleStartButton;
				pointer.ShowForClickButton(button.gameObject);
			});
		};
	}
}
