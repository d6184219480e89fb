/*
 * Runs the unit edit scene for the unit passed in the load parameter. Start sets up the auto edit,
 * combo and decide buttons, builds a card list of the player's cards not already in the unit, and
 * initializes the info panel when the init queue finishes. Deciding validates the unit, sends the
 * card positions to the server, replaces the player's cached copy of the unit, and plays the
 * button animation. The end of that animation either completes the tutorial or goes back.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using Donuts.Network;
using Donuts.Common;
using NetworkModel;
using System.Linq;

public class UnitEditManager : SubSceneBase
{
	[SerializeField]
	Transform canvas;

	[SerializeField]
	UnitEditInfo info;

	[SerializeField]
	Image statusBar;

	[SerializeField]
	ButtonGroupManager buttonGroupManager;

	[SerializeField]
	UnitEditTutorial unitEditTutorialManger;

	[SerializeField]
	UnitEditCommonPart common;

	UserUnit unit;
	CardListPage cardList;
	CommandButton decideButton;

	protected override Title title { get { return Title.UnitSelect; } }

	/// <summary>
	/// Derived from UnitId, so a UnitId of 50 gives 2.
	/// </summary>
	protected override int titleSubId { get { return unit.UnitId - 48; } }

	void Start()
	{
		// Requires the scene to be loaded with a UnitEditLoadParameter, because any other type
		// makes the as-cast null.
		unit = (SceneManager.Instance.LoadParameter as UnitEditLoadParameter).Unit;

		var useIds = unit.ActiveList.Select(c => c.UserCard.userCardId);
		var cards = Player.Instance.UserCardList.Where(c => !useIds.Contains(c.userCardId));

		buttonGroupManager.AddButtonGroup(initTask,
			// auto edit
			button =>
			{
				button.ChangeType(Title.UnitSelect, CommandButton.Type.Leave);
				button.ButtonTapped += common.OnTapAutoEdit;

				unitEditTutorialManger.AutoEditButton = button;
			},

			// combo
			button =>
			{
				button.ChangeType(Title.UnitSelect, CommandButton.Type.Combo);
				button.ButtonTapped += () =>
				{
					BasePopUp<ComboPopup>.CreateInstance(p => p.SetData(info.GetCards()), PopUpAlphaType.Light);
				};

				unitEditTutorialManger.ComboButton = button;
			},

			// decision
			button =>
			{
				decideButton = button;
				button.ChangeType(Title.UnitSelect, CommandButton.Type.Decide);
				// onTapDecide calls PlayAnimation only after a successful save.
				button.AfterAnimation += () => 
				{
					// チュートリアル中だったら、編成終了
					if (TutorialManager.Instance.InTutorial)
					{
						unitEditTutorialManger.UnitEditCompleted();
					}
					else
					{
						SceneManager.Instance.Back(null);
					}
				};

				button.ButtonTapped += onTapDecide;

				unitEditTutorialManger.DecisionButton = button;

				info.OnUpdateStatus += () => 
				{
					// Keeps the decide button disabled while the total cost exceeds the player's
					// limit.
					decideButton.IsEnabled = !info.IsCostOver;
				};

			});

		// カードリスト作成
		CardListPage.CreateInstance(initTask, cards, c =>
		{
			cardList = c;
			common.Initialize(cardList, Player.Instance.UserCardList.ToList());
			cardList.transform.SetParent(canvas, false);
			cardList.transform.SetAsFirstSibling();
		});

		startTask(() => 
		{
			info.Initialize(unit);
			unitEditTutorialManger.SceneLoaded();
		});
	}

void onTapDecide()
{
	MessageID id = info.CheckError();
	// Any validation error shows its message and returns before a request is made.
	if (id != MessageID.None)
	{
		BasePopUp<SimplePopup>.CreateInstance(p =>
		{
			p.AddTopInformation(id);
			p.AddButton(CanvasButton.Type.OK);
		}, PopUpAlphaType.Light);

		return;
	}

	var req = ApiClient.Instance.MakeRequest<ResUnitEditResult>(new StringParam<long>("userUnitId", unit.userUnitId),
		new StringParam<string>("unitName", unit.unitName),
		new ListParam<long>("position", info.GetCardIds()));

	req.OnSuccess += res =>
	{
		UserUnit[] units = Player.Instance.UserUnitList;
		// Swaps in the server's copy of the unit. When no id matches, the list is left unchanged.
		for (int i = 0; i < units.Length; ++i)
		{
			if (units[i].userUnitId == res.userUnit.userUnitId)
			{
				units[i] = res.userUnit;
				break;
			}
		}

		res.userUnit.RemoveFromSession(SessionKey.SpecialLessonBase);
		res.userUnit.RemoveFromSession(SessionKey.SpecialLessonPartner);

		decideButton.PlayAnimation();
	};

	StartCoroutine(req.Connect());
}
}
