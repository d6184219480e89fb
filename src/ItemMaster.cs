/*
 * Item definitions that also give the image file for an item id and how many of this item the
 * current player holds.
 */
using System.Linq;

/// <summary>
/// アイテムマスタ
/// </summary>
public class ItemMaster : MasterBase<ItemMaster>
{

	public int ItemId { get; private set; }

	public string ItemName { get; private set; }

	public string Description { get; private set; }

	public int MaxNum { get; private set; }

	public int Priority { get; private set; }

	public int ItemCategory { get; private set; }

	public int EffectType { get; private set; }

	public int EffectKind { get; private set; }

	public int Effect { get; private set; }

	public int LimitTime { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static ItemMaster GetByPK(params long[] values)
	{
		return ItemMaster.Load().FirstOrDefault(d => d.ItemId == values[0]);
	}

  //アイテムIDからファイル名を取得
  public static string GetFileName(long itemId)
  {
      // D4 pads to four digits, so id 35 gives item_0035.jpg.
      return "item_" + itemId.ToString("D4") + ".jpg";
  }

  public string GetItemFileName()
  {
      return GetFileName(ItemId);
  }

  /// <summary>
  /// Scans UserItemList for the first entry with this ItemId and returns its itemNum; if no entry
  /// matches, the result is 0.
  /// </summary>
  public long GetPlayerItemIdNum()
  {
    long retValue = 0;
    // Reads the Player singleton at call time, so the count follows whatever item list it holds at
    // that moment.
    foreach (var userItem in Donuts.Common.SingletonBase<Player>.Instance.UserItemList)
    {
      if (userItem.itemId == ItemId)
      {
        retValue = userItem.itemNum;
        break;
      }
    }
    return retValue;
  }

}
