/*
 * Collectible item rows that belong to a collection set. Each row can list the rows of its set and
 * build its own image file name.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 収集アイテムマスタ
/// </summary>
public class CollectionItemMaster : MasterBase<CollectionItemMaster>
{

	public int CollectionItemId { get; private set; }

	public int CollectionSetId { get; private set; }

	public string CollectionItemName { get; private set; }

	public int CreateTime { get; private set; }

	public int UpdateTime { get; private set; }

	public int DeleteFlg { get; private set; }


	public static CollectionItemMaster GetByPK(params long[] values)
	{
		return CollectionItemMaster.Load().FirstOrDefault(d => d.CollectionItemId == values[0]);
	}

  /// <summary>
  /// Lazily filled cache of the set's rows, held per instance, so each row keeps its own copy.
  /// </summary>
  private List<CollectionItemMaster> collectionItemMasterList;

  public List<CollectionItemMaster> CollectionItemMasterList
  {
    get
    {
      // The query runs on the first read and is reused afterwards, so later changes to the table
      // are not seen through this property.
      if (collectionItemMasterList == null)
      {
        collectionItemMasterList = FindAll(m => m.CollectionSetId == CollectionSetId);
      }
      return collectionItemMasterList;
    }
  }

  public string GetItemFileName()
  {
      // D4 zero-pads to four digits, so id 12 gives collect_0012.jpg; ids above 9999 keep all
      // their digits.
      return "collect_" + this.CollectionItemId.ToString("D4") + ".jpg";
  }

}
