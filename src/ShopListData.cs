/*
 * Shop row data built either from a server shop item, whose master is looked up, or from a detail
 * master for quantity selection, which is fetched again by its id. The fields of whichever source
 * was not used stay null.
 */
using NetworkModel;
using Donuts.Tutorial;

public class ShopListData : IListData
{
	public bool IsSelected { get; set; }
	public bool IsPickuped { get; set; }

	public ShopItemMaster Master { get; private set; }
	public NetworkModel.ShopItem ShopItem;

	public ShopItemDetailMaster DetailMaster { get; private set; }
	public bool IsSelectQuantity { get; private set; }

	public ShopListData(NetworkModel.ShopItem item)
	{
		IsSelected = false;
		IsPickuped = false;
		IsSelectQuantity = false;

		Master = ShopItemMaster.GetByPK(item.shopItemId);
		ShopItem = item;
	}

	public ShopListData(ShopItemDetailMaster itemDetail)
	{
		IsSelected = false;
		IsPickuped = false;
		IsSelectQuantity = true;

		DetailMaster = ShopItemDetailMaster.GetByPK(itemDetail.ShopItemDetailId);
	}
}
