// Job J4: master tables read from the SQLite file by the naming rule, cached, and reloaded by ClearCache.
using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using NetworkModel;
using Xunit;

public class J04_MasterTest
{
	static void rename(string name)
	{
		var path = Path.Combine(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH"), "mst.7th");
		// With pooling off, disposing the connection closes the database file instead of keeping
		// it open in a pool.
		using (var db = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
		{
			db.Open();
			var cmd = db.CreateCommand();
			cmd.CommandText = "UPDATE m_item SET item_name = $name WHERE item_id = 1";
			cmd.Parameters.AddWithValue("$name", name);
			cmd.ExecuteNonQuery();
		}
	}

	[Fact]
	public void LookupsComeFromTheDatabaseAndClearCacheReloadsThem()
	{
		Host.Login();
		var item = Donuts.Common.SingletonBase<Player>.Instance.UserItemList.First(i => i.itemId == 1);
		Assert.Equal("Item 1", item.Master.ItemName);
		Assert.Equal(100, CardLevelMaster.GetByPK(2, 1).AccumulateExp);
		Assert.Equal(1, CardMaster.GetByPK(4).CharacterId);
		try
		{
			rename("Renamed");
			// The cached row is still returned after the file changes, until ClearCache runs.
			Assert.Equal("Item 1", ItemMaster.GetByPK(1).ItemName);
			MasterConnector.ClearCache();
			// The same item object now reads the new name, so Master is looked up through the
			// cache on every access.
			Assert.Equal("Renamed", item.Master.ItemName);
		}
		finally
		{
			// Restoring the name and clearing the cache in finally keeps "Item 1" for later tests,
			// even when an assertion fails.
			rename("Item 1");
			MasterConnector.ClearCache();
		}
		Assert.Empty(Host.Exceptions());
	}

	[Fact]
	public void EveryMasterTypeFindsItsTableAndColumnsByName()
	{
		Host.StartServer();
		var masters = typeof(Player).Assembly.GetTypes()
			.Where(t => t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(MasterBase<>)).ToList();
		// This count has to be updated whenever a master type is added or removed.
		Assert.Equal(56, masters.Count);
		foreach (var t in masters)
		{
			// The cache is cleared first, so Load has to read each table from the file.
			t.BaseType.GetMethod("ClearCache").Invoke(null, null);
			var rows = (System.Collections.IList)t.BaseType.GetMethod("Load").Invoke(null, null);
			Assert.True(rows.Count > 0, t.Name);
		}
	}
}
