/*
 * Generic base for master-data record types. For each subclass T it reads that type's whole table
 * once from the shared SQLite connection and builds one T per row by reflection. The list is kept
 * in a per-type static cache, which Find, FindAll and ClearCache all work on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public abstract class MasterBase<T> where T : MasterBase<T> {

	protected static List<T> cache;

	public static List<T> Load()
	{
		// The table is read only on the first call for a type, or on the first call after
		// ClearCache.
		if (cache == null) {
			var tableName = "m" + typeof(T).Name.Replace("Master", string.Empty).CamelToSnake();
			cache = loadTable(tableName);
		}
		return cache;
	}

	protected static List<T> loadTable(string tableName)
	{
		var type = typeof(T);
		var db = MasterConnector.Connection;
		var data = db.ExecuteQuery("SELECT * FROM "+tableName);

		var list = new List<T>();
		foreach (var row in data.Rows) {
			var record = (T)Activator.CreateInstance(type);
			var props = type.GetProperties().Where(p => p.CanWrite);
			foreach (var prop in props) {
				// Every writable public property must have a column under this derived name. The
				// first character of the converted name is dropped, and "_i_d" becomes "ID".
				var column = prop.Name.CamelToSnake().Substring(1);
				column = column.Replace("_i_d", "ID");
				prop.SetValue(record, row[column], null);
			}

			list.Add(record);
		}
		return list;
	}

	public static T Find(Func<T, bool> condition)
	{
		return Load().FirstOrDefault(condition);
	}

	public static List<T> FindAll(Func<T, bool> condition)
	{
		return Load().Where(condition).ToList();
	}

	public static void ClearCache()
	{
		cache = null;
	}
}
