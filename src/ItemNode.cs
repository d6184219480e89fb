/*
 * Shows one item in a tabbed item list and chooses the button's label, enabled state and tap
 * action from the item's category and effect type. ChangeData fills in the texts and image and
 * sets the button. Start marks the node selectable, attaches the tap handler once and calls
 * UpdateData. The handler reads this.Data when the tap happens, so it follows whatever data the
 * node shows at that time. Depending on category, a tap opens a use confirmation, the shop or
 * another sub-scene. The event-item routes are virtual so subclasses can change them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;

/// <summary>
/// アイテムリスト用ノード
/// </summary>
public class ItemNode : ListNodeBase<PopupItemListData, ItemListManager, ItemScrollList>
{
	#region constants
	protected const int EnableButtonFlag = 0;

	#endregion

	#region serialize members

	[SerializeField]
	private RawImage itemImage;

	[SerializeField]
	private Text itemName;

	[SerializeField]
	private Text itemDescription;

	[SerializeField]
	private Text curItemNumber;

	[SerializeField]
	private Text maxItemNumer;

	[SerializeField]
	protected CanvasButton button;

	[SerializeField]
	private ItemUseConfirmPopup itemUsePopup;

	#endregion

	#region unity methods

	private void Start()
	{
		this.IsSelectable = true;

		// Attached here rather than in ChangeData, so a reused node does not collect one handler
		// per data change.
		this.setButtonDelegate();

		this.UpdateData();
	}

	#endregion

	#region plublic methods

	/// <summary>
	/// ノードを初期化する
	/// </summary>
	/// <param name="id">ノードのId</param>
	/// <param name="data">ノードが持つデータ</param>
	public override void ChangeData(int dataId, IListData iData)
	{
		this.Data = (PopupItemListData)iData;

		var data = this.Data;
		// The texture is set only if the node still holds the same data when loading ends, so a
		// reused node keeps its newer image.
		SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(
			this.Data.Master.GetItemFileName(),
			t => { if (ReferenceEquals(this.Data, data)) this.itemImage.texture = t; });

		this.itemName.text = this.Data.Master.ItemName;
		this.itemDescription.text = this.Data.Master.Description;
		this.curItemNumber.text = this.Data.CurItemNum.ToString();
		this.maxItemNumer.text = this.Data.Master.MaxNum.ToString();

		// Active shop entries for this item id; an empty result means there is no purchase route,
		// which disables the shop button.
		var shopItemMasters = MasterBase<ShopItemMaster>.FindAll(m => m.ShopItemId == this.Data.Master.ItemId && m.DeleteFlg == 0);
		switch ((ItemCategory)this.Data.Master.ItemCategory)
		{
			case ItemCategory.Recovery:
				// Recovery items with none left offer a shop purchase, disabled when no shop entry
				// exists, as EventItem does.
				if (this.Data.CurItemNum <= 0)
				{
					this.button.SetType(CanvasButton.Type.PurchaseInShop);
					if (!shopItemMasters.Any())
					{
						this.button.Disable();
					}
					else
					{
						this.button.Enable();
					}
				}
				else
				{
					this.button.Enable();
					this.button.SetType(CanvasButton.Type.Use);
				}
				break;
			case ItemCategory.Other:
				// Stamina items are usable only with stock, while Charisma items always open
				// quantity selection.
				switch ((ItemEffectType)this.Data.Master.EffectType)
				{
					case ItemEffectType.Stamina:
						this.button.SetType(CanvasButton.Type.Use);
						this.button.IsEnabled = this.Data.CurItemNum > 0;
						break;
					case ItemEffectType.Charisma:
						this.button.Enable();
						this.button.SetType(CanvasButton.Type.SelectQuantity);
						break;
					default:
						break;
				}
				break;
			case ItemCategory.EventItem:
				if (this.Data.CurItemNum <= 0)
				{
					this.button.SetType(CanvasButton.Type.PurchaseInShop);
					if (!shopItemMasters.Any())
					{
						this.button.Disable();
					}
					else
					{
						this.button.Enable();
					}
				}
				else
				{
					this.button.Enable();
					this.button.SetType(CanvasButton.Type.Use);
				}
				break;
			// Categories not handled above, such as ProduceItem and Ticket, get a Use button that
			// is enabled only when at least one is held.
			default:
				this.button.SetType(CanvasButton.Type.Use);
				this.button.IsEnabled = this.Data.CurItemNum > 0;
				break;
		}

		base.ChangeData(dataId, iData);
	}

	#endregion

	#region private methods

	/// <summary>
	/// ボタンの処理をセットする
	/// </summary>
	private void setButtonDelegate()
	{
		this.button.ButtonTapped += () =>
		{
			// Read once, and used only by the Other and EventItem branches.
			var effectType = (ItemEffectType)this.Data.Master.EffectType;
			switch ((ItemCategory)this.Data.Master.ItemCategory)
			{
				case ItemCategory.Recovery:
					if (this.Data.CurItemNum <= 0)
					{
						// Recovery items with none held open the shop without a tab parameter.
						SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.Shop);
					}
					else
					{
						// UpdateItemList is passed as the callback, so the held counts redraw
						// after the item is used.
						this.itemUsePopup.CreateInstance(this.Data, this.listManager.UpdateItemList);
					}
					break;
				case ItemCategory.ProduceItem:
					SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.ItemProduceCardSelect);
					break;
				case ItemCategory.Other:
					if (effectType == ItemEffectType.Stamina)
					{
						SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.UserBattleCollectSetSelect);
					}
					else if (effectType == ItemEffectType.Charisma)
					{
						var loadParam = new ShopSelectQuantityLoadParameter(this.Data.Master.ItemId);
						SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.ShopSelectQuantity, loadParam);
					}
					break;
				case ItemCategory.Ticket:
					SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.Gacha);
					break;
				case ItemCategory.EventItem:
					// Stamina goes to Raid, Charisma to PvpTop and the three potential-up effects
					// to PerforMatchEntry, each through setEventItemAction, which sends the player
					// to the shop instead when none is held.
					if (effectType == ItemEffectType.Stamina)
					{
						this.setEventItemAction(SubScene.Raid);
					}
					else if (effectType == ItemEffectType.Charisma)
					{
						this.setEventItemAction(SubScene.PvpTop);
					}
					else if (effectType == ItemEffectType.ModelPotentialUp ||
					         effectType == ItemEffectType.PlayerPotentialUp ||
					         effectType == ItemEffectType.DancerPotentialUp)
					{
						this.setPerforMatchAction();
					}
					break;
				default:
					break;
			}
		};
	}

	protected virtual void setEventItemAction(SubScene scene)
	{
		if (this.Data.CurItemNum <= 0)
		{
			// With none held, the shop opens on its third tab.
			var param = new ShopLoadParameter(TabLocation.Third);
			SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.Shop, param);
		}
		else
		{
			SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(scene);
		}
	}

	/// <summary>
	/// By default, potential-up event items lead to the PerforMatchEntry sub-scene.
	/// </summary>
	protected virtual void setPerforMatchAction()
	{
		this.setEventItemAction(SubScene.PerforMatchEntry);
	}

	#endregion
}
