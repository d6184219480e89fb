/*
 * Builds a list entry for a collection set from a UserCollectionSet, looking up the set master and
 * its item masters by id. A null set gives id 0 and count 0, with no items or masters.
 * CollectSetListManager handles id 0 as a separate case when an entry is decided.
 */
using NetworkModel;
using System.Collections.Generic;

public class CollectSetListData : IListData
{
	// コンストラクタ
	public CollectSetListData(UserCollectionSet collectSetData)
	{
		IsSelected = false;
		IsPickuped = false;

		// A null argument leaves the item and master properties null, so callers check the id or
		// the count before using them.
		if (collectSetData != null)
		{
			this.CollectionSetId = collectSetData.collectionSetId;
			this.CollectionSetCompCount = collectSetData.completeCount;
			this.UserCollectionItems = collectSetData.userCollectionItemList;
			this.CollectionSetMaster = global::CollectionSetMaster.GetByPK(CollectionSetId);
			// FindAll scans the whole item master table for every entry built.
			this.CollectionItemMasterList = CollectionItemMaster.FindAll(m => m.CollectionSetId == CollectionSetId);
		}
		else
		{
			this.CollectionSetId = 0;
			this.CollectionSetCompCount = 0;
		}
	}

	#region IListData プロパティ

	/// <summary>
	/// 選択中かどうか
	/// </summary>
	public bool IsSelected
	{
		get;
		set;
	}

	/// <summary>
	/// ピックアップ中かどうか
	/// </summary>
	public bool IsPickuped
	{
		get;
		set;
	}

	#endregion

	public long CollectionSetId
	{
		get;
		private set;
	}

	public long CollectionSetCompCount
	{
		get;
		private set;
	}

	public UserCollectionItem[] UserCollectionItems
	{
		get;
		private set;
	}

	public CollectionSetMaster CollectionSetMaster
	{
		get;
		private set;
	}

	public List<CollectionItemMaster> CollectionItemMasterList
	{
		get;
		private set;
	}
}
