/*
 * Draws one card entry in the horizontal card list and handles its touch input. ChangeData fills
 * in level, cost, artwork, usage badge and lock icon, and decides whether a tap toggles selection.
 * UpdateData then shows the pickup frame and scale and shifts the node. A tap toggles selection
 * and picks the node up, and a long tap opens the card detail popup. An upward drag on a draggable
 * card hands the card to a DraggingImage, and the manager swaps the entry when the drop returns a
 * different result. Move and BackDefaultPosition keep nodes to the right of the pickup shifted by
 * PickupDeltaX.
 */
using concurrent;
using Donuts.Common;
using Donuts.Models.Net.Input;
using NetworkModel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// カードノード.
/// </summary>
public class CardNode : ListNodeBase<CardListData, CardListManager, CardScrollList>
	, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerUpHandler
{
	/// <summary>
	/// 画像拡大サイズ.
	/// </summary>
	[SerializeField, Header("画像拡大サイズ")]
	private float largeSize = 1.1f;

	/// <summary>
	/// 拡大させるゲームオブジェクト.
	/// </summary>
	[SerializeField, Header("拡大させるゲームオブジェクト")]
	private GameObject scaleBaseObject;

	/// <summary>
	/// イラスト画像.
	/// </summary>
	[SerializeField, Header("イラスト画像")]
	private RawImage uiProfileImage;

	/// <summary>
	/// ピックアップ中を表す枠.
	/// </summary>
	[SerializeField, Header("ピックアップ中を表す枠")]
	private Image uiPickupImage;

	/// <summary>
	/// チェック画像.
	/// </summary>
	[SerializeField, Header("チェック画像")]
	private Image uiCheckImage;

	[SerializeField]
	private ImageString level;

	[SerializeField]
	private ImageString cp;

	[SerializeField]
	private Image invalidImage;
	
	[SerializeField]
	private Sprite useProfileSprite;

	[SerializeField]
	private Sprite useUnitSprite;

	[SerializeField]
	private Sprite useEventUnitSprite;

	[SerializeField]
	private Image lockedImage;

	private readonly Color InvalidColor = new Color(0.7f, 0.7f, 0.7f);

	[SerializeField]
	private LongTapController longTapController;

	/// <summary>
	/// True while the node sits unshifted, that is at or before the pickup index; ChangeData resets
	/// it to true.
	/// </summary>
	private bool isLeftThanPickup = true;

	/// <summary>
	/// ピックアップノードの分だけずらす幅.
	/// </summary>
	private const int PickupDeltaX = 19;

	/// <summary>
	/// ドラッグ中かどうか.
	/// </summary>
	private bool isDragging = false;

	/// <summary>
	/// ドラッグ中表示用画像.
	/// </summary>
	private DraggingImage draggingImage;

	/// <summary>
	/// Left empty so that clicks do nothing here; taps are handled in OnPointerUp.
	/// </summary>
	public override void OnPointerClick(PointerEventData eventData)
	{
	}

	void Awake()
	{
		base.Awake();

		IsSelectable = true;
	}

	public override void ChangeData(int dataId, IListData iData)
	{
		Data = (CardListData)iData;
		level.SetText(Data.Card.level);
		cp.SetText(Data.Card.Master.Cost);

		// イラスト画像.
		SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(Data.Card.Master.GetCardFileName(), tex =>
		{
			// Textures load asynchronously while nodes get reused, so a texture whose name no
			// longer matches the current card is dropped.
			if (tex.name != Data.Card.Master.GetCardFileName())
				return;
			uiProfileImage.texture = tex;
		}, CardMemoryCalclator.Scale);
		
		// A tap toggles selection only in multi-select lists; single-select nodes still get picked
		// up on a tap.
		IsSelectable = Data.IsMultiSelect && Data.IsSelectable;
		uiProfileImage.color = Data.IsSelectable ? Color.white : InvalidColor;

		// 無効時のイメージ.
		invalidImage.enabled = true;
		// Only one badge shows, in the order profile, unit, event unit; when none applies, the
		// image is hidden.
		if (Data.UseProfile)
		{
			invalidImage.sprite = useProfileSprite;
		}
		else if (Data.UseUnit)
		{
			invalidImage.sprite = useUnitSprite;
		}
		else if (Data.UseEventUnit)
		{
			invalidImage.sprite = useEventUnitSprite;
		}
		else
		{
			invalidImage.enabled = false;
		}

		lockedImage.enabled = Data.Locked;

		// 左にズラしているか.
		isLeftThanPickup = true;

		base.ChangeData(dataId, iData);
	}

	public override void UpdateData()
	{
		if (this.Data != null)
		{
			if (this.Data.IsPickuped)
			{
				this.uiPickupImage.enabled = true;
				scaleBaseObject.transform.SetLocalScale(this.largeSize, this.largeSize, 1f);
			}
			else
			{
				this.uiPickupImage.enabled = false;
				scaleBaseObject.transform.SetLocalScale(1f, 1f, 1f);
			}

			this.uiCheckImage.enabled = this.Data.IsSelected;

			Move();
		}
	}

	public void OnLongTap()
	{
		if (!Data.IsPickuped)
		{
			Pickup();
		}

		// drag中の物は不意に画面をなぞってしまったものなので、長押しイベント発火時は解除しておく.
		isDragging = false;
		// Dragging stays disabled while the popup is open and is enabled again in OnClose.
		scrollList.ScrollRect.DisableDrag();

		BasePopUp<IdolDetailPopup>.CreateInstance(popup =>
		{
			SoundManager.Instance.PlaySE(SE.SelectCursor);
			popup.Manager.SetUserCard(Data.Card, popup.Show);
			popup.OnClose += () =>
			{
				scrollList.ScrollRect.EnableDrag();
				// A type change reloads the whole list through the manager, while a lock change
				// only reloads this entry and redraws this node.
				if (popup.Manager.TypeChanged)
				{
					// カード種変更時.
					Data.Reload();
					listManager.Reload();
				}
				else if (popup.Manager.LockChanged)
				{
					// ロック状態変更時.
					Data.Reload();
					ChangeData(DataId, Data);
				}
			};

		}, PopUpAlphaType.Light);
	}

	public override void Pickup()
	{
		base.Pickup();
		scrollList.OnPickupChanged(DataId);
	}

	public virtual void OnPointerUp(PointerEventData eventData)
	{
		// Ignored when the touch ended a scroll drag or has already fired a long tap, so neither
		// counts as a tap.
		if (!scrollList.ScrollRect.IsDragged && !longTapController.IsInvoked)
		{
			// Nodes that cannot be selected and are not yet picked up still play the tap sound.
			if(!IsSelectable && !Data.IsPickuped)
			{
				SoundManager.Instance.PlaySE(SE.ButtonTap);
			}

			if (IsSelectable)
			{
				Data.IsSelected = !Data.IsSelected;
				
				if (!Data.IsPickuped)
				{
					SoundManager.Instance.PlaySE(SE.ButtonTap);
				}
			}

			Pickup();
		}
	}

	public void Move()
	{
		// isAfter is true when this node is at or before the pickup. With PickupId 3, nodes 2 and
		// 3 stay put and node 4 gets +19. If the pickup later moves to 5, node 4 gets -19.
		var isAfter = scrollList.PickupId >= this.DataId;
		// 左にズラす.
		if (isLeftThanPickup && !isAfter)
		{
			transform.AddPositionX(PickupDeltaX);
		}
		else if (!isLeftThanPickup)
		{
			// 左補正済みでピックアップされて右に移動.
			if (isAfter)
			{
				transform.AddPositionX(-PickupDeltaX);
			}
		}
		isLeftThanPickup = isAfter;
	}

	/// <summary>
	/// 初期位置に戻す.
	/// </summary>
	public void BackDefaultPosition()
	{
		// Undoes the right shift on a reused node, so that Move can apply the offset again from
		// the unshifted position.
		if (!isLeftThanPickup)
		{
			transform.AddLocalPositionX(-PickupDeltaX);
		}
	}

	public void OnBeginDrag(PointerEventData data)
	{
		if (scrollList.ScrollRect.CanDrag)
		{
			if (Data.IsDraggable)
			{
				// A drag counts as a card drag only when its upward part exceeds its horizontal
				// part; for example, delta (3, 5) starts a card drag and (5, 3) scrolls.
				if (data.delta.y > Mathf.Abs(data.delta.x))
				{
					// Long tap is turned off so that holding during the drag does not open the
					// popup; OnEndDrag turns it back on.
					longTapController.DisableLongTap();
					
					if (draggingImage == null)
					{
						// Looked up once and then cached.
						draggingImage = GameObject.FindObjectOfType<DraggingImage>();
					}

					if (!draggingImage.IsDragging)
					{
						draggingImage.BeginDrag(Data.Card);
						uiProfileImage.color = InvalidColor;
						isDragging = true;
					}	
				}
			}

			// The scroll rect still receives the begin event, so a drag that is not a card drag
			// scrolls the list.
			scrollList.ScrollRect.OnBeginDrag(data);
		}
	}

	public void OnDrag(PointerEventData data)
	{
		if (scrollList.ScrollRect.CanDrag)
		{
			if (isDragging)
			{
				// While a card is being dragged, the list does not scroll.
				draggingImage.Drag(data.position);
			}
			else
			{
				scrollList.ScrollRect.OnDrag(data);
			}
		}
	}

	public void OnEndDrag(PointerEventData data)
	{
		if (isDragging)
		{
			uiProfileImage.color = Color.white;
			isDragging = false;
			longTapController.EnableLongTap();
			
			UserCard listUpdateData = draggingImage.EndDrag(this);
			// A null result or a different card replaces or removes this entry; getting this
			// node's own card back leaves the list unchanged.
			if (listUpdateData == null || listUpdateData != Data.Card)
			{
				if (this.Data.IsPickuped)
				{
					// The pickup moves off this node first: to the next node when this is entry 0,
					// and to the previous node otherwise.
					scrollList.PickupAt(this, DataId <= 0 ? 1 : -1);
				}

				if (listManager != null)
				{
					// Adds the returned card, if there is one, and removes this entry.
					listManager.ChangeData(Data, listUpdateData);
				}
			}
		}

		scrollList.ScrollRect.OnEndDrag(data);
	}
}
