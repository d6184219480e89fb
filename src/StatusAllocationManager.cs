/*
 * Runs the status-point allocation sub-scene. Start shows the profile card's character, builds a
 * disabled decide button, and fetches the player's unspent points, from which a StatusModel is
 * created and bound to the allocation panel. Confirming through the popup sends the chosen stamina
 * and charisma, copies the response into the player's status, and plays the button animation.
 * After the animation, the scene goes back or signals the tutorial.
 */
using UnityEngine;
using NetworkModel;
using Donuts.Common;
using System;
using Donuts.Network;
using System.Linq;
using UnityEngine.UI;
using UniRx;

public class StatusAllocationManager : SubSceneBase
{
	[SerializeField]
	StatusGauges statusGauges;
	[SerializeField]
	StatusAllocatePanel statusAllocatePanel;
	[SerializeField]
	ButtonGroupManager buttonGroupManager;
	[SerializeField]
	CharacterImage CharacterImage;
	[SerializeField]
	StatusAllocationTutorial statusAllocationTutorial;
	private CommandButton decideButton;
	private ResDistributePoint data;
    private long maxStatusPoint;
    private StatusModel model;
	private TutorialManager tutorialManager;

	protected override Title title {
		get {return Title.StatusAllocation;}
	}

	void Start ()
	{
		tutorialManager = SingletonBase<TutorialManager>.Instance;
		var cardId = Player.Instance.UserStatus.profileCardId;
		var card = Player.Instance.UserCardList.FirstOrDefault(c => c.userCardId == cardId);
		// If no card matches profileCardId, the image is hidden instead of loaded.
		if(card != null)
		{
			CharacterImage.Initialize(initTask,card.cardId);
		}
		else
		{
			CharacterImage.HideImage();
		}
	
		buttonGroupManager.AddButtonGroup(initTask,
		delegate(CommandButton button)
		{
			decideButton = button;
			button.ChangeType(Title.UnitSelect, CommandButton.Type.Decide);
			button.AfterAnimation += () => {
				if (tutorialManager.InTutorial)
				{
					statusAllocationTutorial.StatusAllocated.Invoke();
				}
				else
				{
					SceneManager.Instance.Back();
				}
			};
			// Stays disabled until the point subscription below enables it.
			button.IsEnabled = false;
			button.ButtonTapped += () => {
					BasePopUp<SimplePopup>.CreateInstance(popup=>{
							statusAllocationTutorial.ShowConfirmWindow.Invoke();
							popup.AddTitle();
							popup.AddTopInformation(MessageID.AllocateStatusPoint);
							popup.AddButton(CanvasButton.Type.Yes,this.statusAllocationConnect,CanvasButton.Type.No,null);
							popup.OnClose += statusAllocationTutorial.HideConfirmWindow;
						},PopUpAlphaType.Light);
				};
			statusAllocationTutorial.DecisionButton = button.gameObject;
		});

		var request = makeSceneRequest<ResDistributePoint>();
		request.OnSuccess += (ResDistributePoint res) =>
		{
			data = res;
            maxStatusPoint = data.userStatus.statusPoint;
            model = new StatusModel(maxStatusPoint);

            statusAllocatePanel.Initialize(initTask,model);

            model.Point.Subscribe(p => {
                // Subscribe fires immediately with the current value, so this guards the case
                // where the button-maker delegate has not yet stored decideButton.
                if (decideButton == null)
                {
                    return;
                }
                // In the tutorial every point must be spent (p == 0); otherwise at least one must
                // be, so with 5 points the button enables once p drops to 4.
                decideButton.IsEnabled = tutorialManager.InTutorial?p == 0:p < maxStatusPoint;
				if (decideButton.IsEnabled)
				{
					statusAllocationTutorial.AllStatusAllocated.Invoke();
				}
				else
				{
					statusAllocationTutorial.StatusNotAllocated.Invoke();
				}
            }).AddTo(this);

			// The tutorial's SceneLoaded event is raised from startTask's callback.
			startTask(() =>
			{
				statusAllocationTutorial.SceneLoaded.Invoke();
			});
		};
		StartCoroutine(request.Connect());
	}

	private void statusAllocationConnect(){
		var request = SingletonBase<ApiClient>.Instance.MakeRequest<ResDistributePointExe>(
			new StringParam<long>("stamina" ,model.Stamina.Value),
			new StringParam<long>("charisma",model.Charisma.Value)
		);

		request.OnSuccess += (ResDistributePointExe res) =>
		{
			Copier.CopyProperty(res, SingletonBase<Player>.Instance.UserStatus);
			// The animation's AfterAnimation handler then either advances the tutorial or leaves
			// the scene.
			decideButton.PlayAnimation();
		};
		StartCoroutine(request.Connect());
	}

}
