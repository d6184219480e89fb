/*
 * Shows the chosen base card's stats and image on the group lesson screen; tapping it opens base
 * card selection.
 */
using UnityEngine;
using UnityEngine.UI;


using NetworkModel;
using Donuts;
public class IdolPanel : LessonPanelBase {
	[SerializeField] private RawImage card;
	[SerializeField] private Text cardName;
	[SerializeField] private Text level;
	[SerializeField] private Text hp;
	[SerializeField] private Text cost;
	[SerializeField] private Text attack;
	[SerializeField] private Text type;
	[SerializeField] private Image expGauge;
	public void Initialize(GroupLessonManager manager, TaskQueue task, UserCard baseCard) {

		setTapAction(() => {
			manager.LoadSubSceneWithParameter(SubScene.GroupLessonBaseSelect);
		});

		if (baseCard != null) {
			cardName.text = baseCard.Master.CardName;
			// Shown as current level over the master's max level.
			level.text = baseCard.level + "/" + baseCard.Master.MaxLevel;
			hp.text = baseCard.hp.ToString ();
			cost.text = baseCard.Master.Cost.ToString ();
			attack.text = baseCard.atk.ToString ();
			type.text = baseCard.Master.CardTypeMaster.TypeName;
			// Bar width is the card's experience progress applied as an x scale.
			expGauge.transform.SetLocalScaleX(baseCard.GetExpProgress());
			task.EnqueueLoadTexture(baseCard.Master.GetCardFileName (),tex => {
				card.texture = tex;
			});

			noCard.gameObject.SetActive (false);
		}
		else {
			// With no card the image is hidden while the no-card element is left as it is.
			card.gameObject.SetActive(false);
		}
	}
}
