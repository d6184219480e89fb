/*
 * Connects the game settings tab to the shared Option. Initialize copies the user name and text
 * speed into two widgets, and Save writes the widgets' current values back.
 */
using UnityEngine;

public class OptionGamePanel : OptionPanel {
	[SerializeField] private OptionItemName userName;
	[SerializeField] private OptionItemToggleButton textSpeed;

	private GameOption option;

	public override void Initialize(TaskQueue task, Option o) {
		option = o.Game;
		userName.Initialize(task, SpriteID.OptionHeadNameChange, option.UserName);
		textSpeed.Initialize(task, SpriteID.OptionHeadTextSpeed, option.TextSpeed);
	}

	public override void Save() {
		option.UserName  = userName.Value;
		option.TextSpeed = textSpeed.Value;
	}
}
