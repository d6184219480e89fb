/*
 * Shows one card type's potential row. Sprites are chosen by indexing sprite arrays with
 * CardTypeId, and the gauge is scaled by FillAmount. The type-change marker sprite is set only
 * when the type has a type change. UpdateData enables the type-change button only when a change is
 * allowed and this is not the current type, and shows the potential mark for the current type.
 * ChangeData moves the tap handler from the previous data's callback to the new data's.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotentialNode : ListNodeBase<PotentialListData, PotentialListManager, PotentialScrollList>
{
	#region serialize members

	[SerializeField]
	private Image potentialMark;

	[SerializeField]
	private Image potentialType;

	[SerializeField]
	private Sprite[] potentialTypeTexts;

	[SerializeField]
	private Image gaugeFrame;

	[SerializeField]
	private Image gauge;

	[SerializeField]
	private Image gaugePointSkillGet;

	[SerializeField]
	private Image gaugePointTypeChage;

	[SerializeField]
	private Sprite[] gaugeFrameSprites;

	[SerializeField]
	private Sprite[] gaugeSprites;

	[SerializeField]
	private Sprite[] gaugePointSkillGetSprites;

	[SerializeField]
	private Sprite[] gaugePointTypeChageSprites;

	[SerializeField]
	private Text leaderSkillName;

	[SerializeField]
	private Text leaderSkillDescription;

	[SerializeField]
	private CanvasButton typeChangeButton;
	#endregion

	#region public methods

	public override void ChangeData(int dataId, IListData listData)
	{
		this.IsSelectable = false;
		if (this.Data != null)
		{
			this.typeChangeButton.ButtonTapped -= this.Data.TypeChangeCallback;
		}
		this.Data = (PotentialListData)listData;

		this.leaderSkillName.text = this.Data.LeaderSkillName;
		this.leaderSkillDescription.text = this.Data.LeaderSkillDescription;
		// CardTypeId is used as an index into all five sprite arrays, so each array needs an entry
		// for every type id; for example, id 3 needs a length of at least 4.
		this.potentialType.sprite = this.potentialTypeTexts[this.Data.CardTypeId];
		this.potentialType.SetNativeSize();
		this.gaugeFrame.sprite = this.gaugeFrameSprites[this.Data.CardTypeId];
		this.gauge.sprite = this.gaugeSprites[this.Data.CardTypeId];
		this.gauge.transform.SetLocalScaleX(this.Data.FillAmount);

		if (this.Data.HasTypeChange)
		{
			// Without a type change, the marker sprite is left as it was.
			this.gaugePointTypeChage.sprite = this.gaugePointTypeChageSprites[this.Data.CardTypeId];
			this.gaugePointTypeChage.SetNativeSize();
		}

		this.gaugePointSkillGet.sprite = this.gaugePointSkillGetSprites[this.Data.CardTypeId];

		// Applies the button state and the mark before the callback is attached.
		this.UpdateData();

		this.typeChangeButton.SetType(CanvasButton.Type.TypeChange);
		// The callback of the earlier data is removed above, so a reused node holds a single
		// handler.
		this.typeChangeButton.ButtonTapped += this.Data.TypeChangeCallback;
	}

	public override void UpdateData()
	{
		if (this.Data != null)
		{
			// For example, when CanTypeChange and IsCurrentType are both true, the button is
			// disabled.
			this.typeChangeButton.IsEnabled = this.Data.CanTypeChange && !this.Data.IsCurrentType;
			this.potentialMark.gameObject.SetActive(this.Data.IsCurrentType);
		}
	}

	#endregion
}
