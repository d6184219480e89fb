/*
 * A labelled volume row whose value is the slider position itself. Value reads and writes
 * slider.value directly, so no separate copy is kept.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class OptionItemVolume : OptionItem<float> {
	[SerializeField] private Image iconSmall;
	[SerializeField] private Image iconBig;
	[SerializeField] private Slider slider;
	[SerializeField] private Image sliderBack;
	[SerializeField] private Image sliderBar;

	public override float Value { get { return slider.value; } set { slider.value = value; } }

	/// <summary>
	/// Setter only; each assignment adds one more listener to the slider instead of replacing the
	/// previous one.
	/// </summary>
	public UnityAction<float> OnValueChange { set { slider.onValueChanged.AddListener(value); } }

	/// <summary>
	/// Queues five sprite loads on the caller's task; the icons and slider parts stay unset until
	/// that queue runs.
	/// </summary>
	protected override void initialize(TaskQueue task) {
		task.EnqueueLoadSprite(SpriteID.OptionVolumeSmall, s => { iconSmall.sprite = s; });
		task.EnqueueLoadSprite(SpriteID.OptionVolumeBig, s => { iconBig.sprite = s; });
		task.EnqueueLoadSprite(SpriteID.OptionVolumeCursor, s => { slider.image.sprite = s; });
		task.EnqueueLoadSprite(SpriteID.OptionVolumeBase, s => { sliderBack.sprite = s; });
		task.EnqueueLoadSprite(SpriteID.OptionVolumeBar, s => { sliderBar.sprite = s; });
	}
}
