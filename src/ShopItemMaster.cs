/*
 * One shop product row: shop category, sale type, item ID, name and description, price type and
 * price, display priority, and a sale window given by start and end times, looked up by product
 * ID.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ ショップ商品マスターのデータ構造クラス
public class ShopItemMaster : MasterBase<ShopItemMaster> {
	//商品ID
	public int ShopItemId { get; private set; }
	//コンテンツ種別（１：マギア商品ショップ、２：マギアアイテムショップ）
	public int ShopCategory { get; private set; }
	//販売種別（１：通常販売、２：限定販売）
	public int SaleType { get; private set; }
	//アイテムID
	public int ItemId { get; private set; }
	//商品名
	public string ShopItemName { get; private set; }
	//商品詳細
	public string Description { get; private set; }
	//代金の種類（１：無料、２：コイン）
	public int PriceType { get; private set; }
	//代金
	public int Price { get; private set; }
	//表示順
	public int Priority { get; private set; }
	//開始日時
	public int StartTime { get; private set; }
	//終了日時
	public int EndTime { get; private set; }
	//登録日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static ShopItemMaster GetByPK(params long[] values) {
		// Only ShopItemId is compared; the sale window and DeleteFlg are not checked here, and no
		// match returns null.
		return Load().FirstOrDefault(d => d.ShopItemId == values[0]);
	}
}
