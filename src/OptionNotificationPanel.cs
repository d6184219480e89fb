/*
 * Notification tab: five on/off toggles mirror five flags of the shared NotificationOption.
 * Initialize loads the flags and Save writes them back.
 */
using UnityEngine;

public class OptionNotificationPanel : OptionPanel {
	[SerializeField] private OptionItemOnOff stamnia;
	[SerializeField] private OptionItemOnOff charisma;
	[SerializeField] private OptionItemOnOff request;
	[SerializeField] private OptionItemOnOff greeting;
	[SerializeField] private OptionItemOnOff gacha;

	private NotificationOption option;

	public override void Initialize(TaskQueue task, Option o) {
		option = o.Notification;
		// The first two headings are loaded by file name and the other three by sprite ID.
		stamnia.Initialize(task,   "head_f12.png", option.Stamina);
		charisma.Initialize(task,  "head_f13.png", option.Charisma);
		request.Initialize(task,   SpriteID.OptionHeadRequest, option.Request);
		greeting.Initialize(task,  SpriteID.OptionHeadGreeting, option.Greeting);
		gacha.Initialize(task,     SpriteID.OptionHeadGacha, option.Gacha);
	}

	public override void Save() {
		// Stamina and Charisma are saved here but are not among the flags the manager sends to the
		// server.
		option.Stamina = stamnia.Value;
		option.Charisma = charisma.Value;
		option.Request = request.Value;
		option.Greeting = greeting.Value;
		option.Gacha = gacha.Value;
	}
}
