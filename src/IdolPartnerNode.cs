/*
 * Shows one partner card in a scrolling list and removes it with an animation when it is tapped.
 * ChangeData fills in the name, level out of max level, hp, attack, experience gauge and card
 * texture. A tap blocks input and slides the node right by the scroll list's mask width while
 * fading its renderers. When the slide ends, iTween calls narrowNodes, and the scroll list shifts
 * the later nodes. Its callback then restores this node, rebuilds the list without this node's
 * data, refreshes the partner count and releases input, so input stays blocked from the tap until
 * that callback runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;

/// <summary>
/// アイドルパートナー選択ノード
/// </summary>
public class IdolPartnerNode : ListNodeBase<IdolPartnerListData, IdolPartnerListManager, IdolPartnerScollList>
{
	#region constants

	/// <summary>
	/// Seconds the slide takes; narrowNodes waits for the slide to end, so the whole removal waits
	/// on this value.
	/// </summary>
	private const float MoveTime = 0.2f;

	/// <summary>
	/// Shorter than MoveTime, so the node is fully transparent before the slide finishes.
	/// </summary>
	private const float FadeTime = 0.1f;

	#endregion

	#region serialize members

	[SerializeField]
	private Text cardName;

	[SerializeField]
	private Text level;

	[SerializeField]
	private Text health;

	[SerializeField]
	private Text attack;

	[SerializeField]
	private Image expGauge;

	[SerializeField]
	private RawImage card;

	[SerializeField]
	private CanvasButton button;

	#endregion

	#region private members

	/// <summary>
	/// Filled in Start and used by setAlpha and by the restore in narrowNodes, so Start must run
	/// before the first tap.
	/// </summary>
	private CanvasRenderer[] renders;

	#endregion

	#region plublic methods

	/// <summary>
	/// Declared with new, so it hides the inherited member named Start. The gauge sprite and Remove
	/// button type are set only when a list manager is attached.
	/// </summary>
	private new void Start()
	{
		this.renders = this.GetComponentsInChildren<CanvasRenderer>();

		if(this.listManager != null) {
			this.expGauge.sprite = this.listManager.ExpSprite;
			this.button.SetType(CanvasButton.Type.Remove);
		}
	}

	/// <summary>
	/// ノードを初期化する
	/// </summary>
	/// <param name="id">ノードのId</param>
	/// <param name="data">ノードが持つデータ</param>
	public override void ChangeData(int dataId, IListData iData)
	{
		this.Data = (IdolPartnerListData)iData;
		this.cardName.text = this.Data.Card.Master.CardName;
		this.level.text = this.Data.Card.level + "/" + this.Data.Card.Master.MaxLevel;
		this.health.text = this.Data.Card.hp.ToString();
		this.attack.text = this.Data.Card.atk.ToString();

		// The gauge is scaled on X by the progress value; for example, 0.5 draws a bar at half its
		// full length.
		this.expGauge.transform.SetLocalScaleX(this.Data.Card.GetExpProgress());

		// Keeps the data this load was started for; the callback sets the texture only if the node
		// still holds that same object, so a late load cannot overwrite the image of newer data on
		// a reused node.
		var data = this.Data;
		SingletonMonoBehaviour<ResourceManager>.Instance
			.LoadTexture(this.Data.Card.Master.GetCardFileName(), t => { if (ReferenceEquals(this.Data, data)) this.card.texture = t; });

		base.ChangeData(dataId, iData);
	}

	/// <summary>
	/// ボタンが押された時の処理
	/// </summary>
	public void OnTap()
	{
		// Released only at the end of narrowNodes' callback, so a second tap cannot start another
		// removal during the animation.
		InputBlocker.Instance.Block();
		this.slideOutAnimation();

		SoundManager.Instance.PlaySE(SE.ButtonTap);
	}

	#endregion

	#region private methods

	private void slideOutAnimation()
	{
		// iTween calls narrowNodes by name on this gameObject when the move completes; renaming
		// that method stops the removal from finishing.
		iTween.MoveAdd(this.gameObject, iTween.Hash(
			"x", this.scrollList.MaskSize.x,
			"time", MoveTime,
			"easeType", iTween.EaseType.linear,
			"oncomplete", "narrowNodes",
			"oncompletetarget", this.gameObject));

		// Tweens a value from 1 to 0 and passes it to setAlpha by name on each update.
		iTween.ValueTo(this.gameObject, iTween.Hash(
			"from", 1,
			"to", 0,
			"time", FadeTime,
			"onupdate", "setAlpha",
			"onupdatetarget", this.gameObject));
	}

	private void setAlpha(float value)
	{
		this.renders.ForEach(r => r.SetAlpha(value));
	}

	private void narrowNodes()
	{
		this.scrollList.NarrowNodes(this, () =>
		{
			// Undoes the slide and the fade so that the node is back in place and opaque when it
			// is reused for other data.
			this.transform.AddLocalPositionX(-this.scrollList.MaskSize.x);
			this.renders.ForEach(r => r.SetAlpha(1));

			// The list is rebuilt from all of the manager's data with this node's entry removed.
			var newDatas = this.listManager.GetAllData();

			newDatas.Remove(this.Data);

			this.scrollList.SetNewData(newDatas);
			// Takes the first PartnersPanel found in the scene to refresh its number.
			FindObjectOfType<PartnersPanel>().UpdateNumber();

			// Pairs with the Block call in OnTap.
			InputBlocker.Instance.Release();
		});
	}

	#endregion
}
