/*
 * Runs the options sub-scene on a working copy of the player's Option. Start gets that copy from
 * the load parameter, wires four tabs to four panels and initializes every panel from it. Deciding
 * saves the panels into the copy and sends the name and three notification flags to the server.
 * Only on success is the copy persisted and copied into the player, and the scene goes back.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts.Network;

public class OptionManager : SubSceneBase {
	protected override Title title { get { return Title.Option; } }

	[SerializeField] private TabManager          tabManager;
	[SerializeField] private ButtonGroupManager  buttonGroupManager;
	[SerializeField] private OptionPanel[]       groups;
	[SerializeField] private Image               frame;

	private Option option;

	private void Start() {
		var p = SceneManager.Instance.LoadParameter as OptionLoadParameter;
		if (p == null) {
			p = new OptionLoadParameter();
			SceneManager.Instance.ChangeBackParameter(p);
		}
		option = p.Option;

		// Frames are indexed by tab: the four-line frame serves tabs 0 to 2 and the five-line
		// frame serves tab 3, so groups needs at least four panels.
		var frames = new Sprite[groups.Length];
		initTask.EnqueueLoadSprite(SpriteID.OptionFrame4Line, s => frames[0] = frames[1] = frames[2] = s);
		initTask.EnqueueLoadSprite(SpriteID.OptionFrame5Line, s => frames[3] = s);
		for (var l = TabLocation.First; l <= TabLocation.Fourth; ++l) {
			// i is declared inside the loop body, so each tab's delegate keeps its own index.
			var i = (int)l;
			tabManager[l].Show();
			// Selecting a tab swaps in that tab's frame sprite, resizes it and leaves only the
			// matching panel active.
			tabManager[l].AddDelegate(() => {
				frame.sprite = frames[i];
				frame.SetNativeSize();
				groups.ForEach(g => g.gameObject.SetActive(false));
				groups[i].gameObject.SetActive(true);
			});
		}
		initTask.EnqueueLoadSprite(SpriteID.TabLabelGameConfig,  tabManager[TabLocation.First].SetLabel);
		initTask.EnqueueLoadSprite(SpriteID.TabLabelSoundConfig, tabManager[TabLocation.Second].SetLabel);
		initTask.EnqueueLoadTexture("tab_f05.png", tex => tabManager[TabLocation.Fourth].SetLabel(tex.ToSprite()));
		tabManager.SetUp(initTask);

		buttonGroupManager.AddButtonGroup(initTask, button => {
			button.ChangeType(Title.Option, CommandButton.Type.Decide);
			button.ButtonTapped += onTapDecide;
		});
		groups.ForEach(g => g.Initialize(initTask, option));

		startTask(() => {
			// A pending result message is shown once and then cleared, so it does not appear again
			// on a later return.
			if (p.Result != MessageID.None) {
				SimplePopup.OkMessageWindow(p.Result);
				p.Result = MessageID.None;
			}
			tabManager[p.TabLocation].Select();
		});
	}

	private void onTapDecide() {
		// Panel values go into the copy first; the player's own Option changes only in OnSuccess,
		// so a failed request leaves it as it was.
		Save();
		var n = option.Notification;
		var request = ApiClient.Instance.MakeRequest<NetworkModel.ResOption>(
			new StringParam<string>("userName", option.Game.UserName),
			new StringParam<int>("raidRequest", n.Request ? 1 : 0),
			new StringParam<int>("greeting", n.Greeting ? 1 : 0),
			new StringParam<int>("gachaChanceVariation", n.Gacha ? 1 : 0)
		);
		request.OnSuccess += res => {
			option.Save();
			Player.Instance.UserStatus.UpdateUserName(option.Game.UserName);
			Copier.CopyProperty(option, Player.Instance.Option);
			SceneManager.Instance.Back();
		};
		StartCoroutine(request.Connect());
	}

	public void Save() {
		groups.ForEach(g => g.Save());
	}
}

public class OptionLoadParameter : ISceneLoadParameter {
	public OptionLoadParameter() {
		// Starts from a clone of the player's options, but takes the user name from the user
		// status rather than from the stored option.
		Option = Player.Instance.Option.Clone();
		Option.Game.UserName = Player.Instance.UserStatus.userName;
		Result = MessageID.None;
	}

	public Option Option { get; private set; }
	public TabLocation TabLocation { get; set; }
	public MessageID Result { get; set; }
}
