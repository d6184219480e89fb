/*
 * Configures the map screen's optional buttons from scout data: each button shown gets a click
 * handler that loads a sub-scene and plays a tap sound, then is activated. ToggleButtons later
 * enables or disables all four together, keeping legend locked if SetData found it unavailable.
 */
using Donuts;
using Donuts.Common;
using P31.RestKit;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MapButtons : MonoBehaviour {
	[SerializeField]
	private Button bossButton;

	[SerializeField]
	private Button legendButton;

	[SerializeField]
	private Button eventButton;

	[SerializeField]
	private Button moveAreaButton;

	private bool disableLegend;

	public void SetData(MapLoadParameter param, NetworkModel.ResSelectScout data, long maxScoutId, bool multiRegion) {
		if (data.raidBattle.raidRequest > 0) {
			bossButton.onClick.AddListener (delegate {
				RaidLoadParameter value = new RaidLoadParameter (TabLocation.Second, true);
				SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene (SubScene.Raid, value, false, false);
				SoundManager.Instance.PlaySE (SE.ButtonTap, false);
			});
			bossButton.gameObject.SetActive (true);
		}

		showButton (legendButton, ScoutKind.Legend);
		// Legend is disabled in the tutorial or when no legend entry has OpenScoutId below
		// maxScoutId; e.g. maxScoutId 5 with entries at 5 and 8 disables it.
		disableLegend = SingletonBase<TutorialManager>.Instance.InTutorial
						|| !MasterBase<LegendMaster>.Load().Any((LegendMaster l) => { return l.OpenScoutId < maxScoutId; });
		
		if (disableLegend) {
			legendButton.interactable = false;
			legendButton.image.color = Color.gray;
		}

		if (data.cityList.Any((NetworkModel.City c) => c.scoutKind == (int)ScoutKind.Event)) {
			// The button flips modes: from an event map it returns to Normal, otherwise it opens
			// Event.
			var kind = param.Kind != ScoutKind.Event ? ScoutKind.Event : ScoutKind.Normal;
			showButton (eventButton, kind);
		}
		if (multiRegion) {
			// A non-event map targets the next region (3 gives 4); an event map passes -1, the
			// default.
			var region = param.Kind != ScoutKind.Event? param.Region + 1 : -1;
			showButton (moveAreaButton, ScoutKind.Normal, region);
		}
	}

	private void showButton(Button button, ScoutKind target, int region = -1) {
		// Each call adds another listener; earlier ones stay.
		button.onClick.AddListener (delegate {
			MapLoadParameter value = new MapLoadParameter (target, region);
			SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene (SubScene.Map, value, false, true);
			SoundManager.Instance.PlaySE (SE.ButtonTap, false);
		});
		button.gameObject.SetActive (true);
	}

	public void ToggleButtons(bool isEnable) {
		bossButton.interactable = isEnable;
		legendButton.interactable = isEnable;
		eventButton.interactable = isEnable;
		moveAreaButton.interactable = isEnable;
		legendButton.interactable = isEnable;

		// 無理やり
		if (disableLegend == true) {
			legendButton.interactable = false;
		}
	}

}
