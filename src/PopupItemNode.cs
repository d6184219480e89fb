/*
 * Item node for the popup item list. ChangeData sets the texts and image and picks the button: Use
 * when the item is held, PurchaseInShop when none is held but an active shop entry exists, or a
 * disabled Use button otherwise. Start marks the node selectable, attaches the tap handler once
 * and calls UpdateData. A tap with a count of zero opens quantity selection for this item. Any
 * other tap opens a use confirmation that refreshes the list and hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;

/// <summary>
/// アイテムポップアップ用リストノード
/// </summary>
public class PopupItemNode : ListNodeBase<PopupItemListData, PopupItemListManager, PopupItemScrollList>
{
	#region costants

	private const int EnableButtonFlag = 0;
	private const int ErrorMaxStamina = 2701;
	private const int ErrorMaxCharisma = 2702;
	private const int ErrorMaxBoth = 2703;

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
	private CanvasButton button;

	[SerializeField]
	private ItemUseConfirmPopup itemUsePopup;

	#endregion

	#region unity methods

	private void Start()
	{
		this.IsSelectable = true;

		this.button.ButtonTapped += () =>
		{
			// When none is held, the tap opens quantity selection for this item id instead of the
			// use popup.
			if (this.Data.CurItemNum == 0)
			{
				var loadParam = new ShopSelectQuantityLoadParameter(this.Data.Master.ItemId);
				SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.ShopSelectQuantity, loadParam);
			}
			else
			{
				// Passes the list refresh and the popup's Hide to the confirmation.
				this.itemUsePopup.CreateInstance(this.Data, this.listManager.UpdateItemList, this.listManager.ItemListPopup.Hide);
			}
		};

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
		SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(
			this.Data.Master.GetItemFileName(),
			t => { if (ReferenceEquals(this.Data, data)) this.itemImage.texture = t; });

		this.itemName.text = this.Data.Master.ItemName;
		this.itemDescription.text = this.Data.Master.Description;
		this.curItemNumber.text = this.Data.CurItemNum.ToString();
		this.maxItemNumer.text = this.Data.Master.MaxNum.ToString();

		var type = CanvasButton.Type.Use;
		// With none held and no active shop entry the button is disabled but keeps the Use label;
		// otherwise it is enabled again here.
		this.button.Enable();
		if (this.Data.CurItemNum <= 0)
		{
			// Shop entries for this item id with DeleteFlg 0.
			var shopItemMasters = MasterBase<ShopItemMaster>.FindAll(m => m.ShopItemId == this.Data.Master.ItemId && m.DeleteFlg == 0);
			if (shopItemMasters.Count == 0)
			{
				this.button.Disable();
			}
			else
			{
				type = CanvasButton.Type.PurchaseInShop;
			}
		}
		this.button.SetType(type);

		base.ChangeData(dataId, iData);
	}

	#endregion
}
