/*
 * Live-stage settings tab that edits volume, calibration and tap SE in the shared Option. Its two
 * buttons open a confirmation popup, save every tab and then load the live stage scene.
 */
using UnityEngine;
using System;

public class OptionLiveStagePanel : OptionPanel {
	[SerializeField] private OptionManager manager;
	[SerializeField] private OptionItemVolume volume;
	[SerializeField] private OptionItemSimpleButtons autoCalibration;
	[SerializeField] private OptionItemCalibration calibration;
	[SerializeField] private OptionItemOnOff tapSe;

	private LiveStageOption option;

	public override void Initialize(TaskQueue task, Option o) {
		option = o.LiveStage;

		volume.Initialize(task, SpriteID.OptionHeadBgm, option.Volume);
		calibration.Initialize(task, SpriteID.OptionHeadCalibration, option.Calibration);
		tapSe.Initialize(task, SpriteID.OptionHeadSE, option.SE);

		autoCalibration.Initialize(task, SpriteID.OptionHeadAutoCalibration, new System.Action<CanvasButton>[] {
			createButton(CanvasButton.Type.AutoCalibration, LiveType.Calibration, MessageID.StartCalibration, HelpID.Calibration),
			createButton(CanvasButton.Type.TestLive,        LiveType.Test,        MessageID.StartTestLive,   HelpID.None)
		});
	}

	/// <summary>
	/// Returns a setup callback for one button: it sets the button's look, and each tap opens a
	/// popup whose OK handler changes scene.
	/// </summary>
	private Action<CanvasButton> createButton(CanvasButton.Type buttonType, LiveType liveType, MessageID confirmMessage, HelpID help) {
		return (button) => {
			button.SetType(buttonType);
			button.ButtonTapped += () => {
				SimplePopup.CreateInstance(
					popup => {
						popup.AddTopInformation(MessageManager.GetMessage(confirmMessage), help);
						popup.AddButton(CanvasButton.Type.OK, () => {
							// Saves every panel through the manager before leaving, so edits on
							// the other tabs are also written into the pending Option.
							manager.Save();
							var param = SceneManager.Instance.LoadParameter as OptionLoadParameter;
							// The back parameter is set to the third tab, so coming back from the
							// live stage reopens the options on that tab.
							param.TabLocation = TabLocation.Third;
							SceneManager.Instance.ChangeBackParameter(param);
							// The live stage receives the calibration widget's current value
							// together with the chosen live type.
							var p = new LiveStageLoadParameter(liveType, calibration.Value);
							SceneManager.Instance.LoadScene(Scene.LiveStage, p);
						});
					},
					PopUpAlphaType.Light
				);
			};
		};
	}

	public override void Save() {
		option.Volume      = volume.Value;
		option.Calibration = calibration.Value;
		option.SE          = tapSe.Value;
	}
}
