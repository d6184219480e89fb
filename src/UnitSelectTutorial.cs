using UnityEngine;

/// <summary>
/// On the unit select screen of the boss battle setup, points at the first unit's edit button.
/// </summary>
public class UnitSelectTutorial : TutorialActionBase<UnitSelectTutorial>
{
	public GameObject EditUnit01Button;

	protected override void SetAction()
	{
		SceneLoaded = () => {
			pointer.ShowForClickButton(EditUnit01Button);
		};
	}
}
