/*
 * One difficulty tab. A tap reports its difficulty, marks the tab selected and plays the tap
 * sound. Its new icon shows when any chart of that difficulty is new.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DifficultyButton : MonoBehaviour
{

	[SerializeField] Button button;
	[SerializeField] GameObject newIcon;
	[SerializeField] GameObject triangle;

	public void Initialize(NetworkModel.Chart[] chartList, Difficulty difficulty, Action<Difficulty> onSelect)
	{
		button.onClick.AddListener(() => 
		{
			onSelect.Invoke(difficulty);
			SetSelected(true);
			SoundManager.Instance.PlaySE(SE.ButtonTap);
		});
		triangle.SetActive(false);
		newIcon.SetActive(chartList.Any(c => (c.difficulty == (int)difficulty) && c.IsNew));
	}

	public void SetSelected(bool isActive)
	{
		button.interactable = !isActive;
		triangle.SetActive(isActive);
	}
}
