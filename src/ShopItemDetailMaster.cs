/*
 * Detail rows of a shop item, each naming what is sold, its price and how many units come with it.
 */
using System.Linq;

/// <summary>
/// ショップアイテム詳細マスタ
/// </summary>
public class ShopItemDetailMaster : MasterBase<ShopItemDetailMaster>
{

	public int ShopItemDetailId { get; private set; }

	public int ShopItemId { get; private set; }

	public string SaleItemName { get; private set; }

	public string Description { get; private set; }

	public int Price { get; private set; }

	public int SaleNum { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static ShopItemDetailMaster GetByPK(params long[] values)
	{
		// Keyed by detail id; the parent ShopItemId is not part of the lookup, and a miss returns
		// null.
		return ShopItemDetailMaster.Load().FirstOrDefault(d => d.ShopItemDetailId == values[0]);
	}
}
