// Stand-in for the SQLiteUnityKit SqliteDatabase wrapper (with its DataTable and DataRow), over Microsoft.Data.Sqlite.
// INTEGER -> int, REAL -> float, TEXT -> string, BLOB -> byte[], NULL -> null.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class SqliteDatabase
{
	static readonly object copyLock = new object();
	readonly string fileName;

	public SqliteDatabase(string dbName)
	{
		fileName = dbName;
	}

	// The path is resolved on each query, so a folder set after construction is used; the file is copied
	// from the streaming assets when it is absent. Safe from any thread: each query opens its own connection.
	string resolvePath()
	{
		var path = Path.Combine(Application.persistentDataPath, fileName);
		lock (copyLock) {
			if (!File.Exists(path)) {
				var source = Path.Combine(Application.streamingAssetsPath, fileName);
				if (File.Exists(source)) {
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					File.Copy(source, path);
				}
			}
		}
		return path;
	}

	public DataTable ExecuteQuery(string query)
	{
		var builder = new SqliteConnectionStringBuilder { DataSource = resolvePath(), Mode = SqliteOpenMode.ReadWrite, Pooling = false };
		using (var connection = new SqliteConnection(builder.ToString())) {
			connection.Open();
			using (var command = connection.CreateCommand()) {
				command.CommandText = query;
				using (var reader = command.ExecuteReader()) {
					var table = new DataTable();
					for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i));
					while (reader.Read()) {
						var row = new DataRow();
						for (int i = 0; i < reader.FieldCount; i++) row[table.Columns[i]] = convert(reader.GetValue(i));
						table.Rows.Add(row);
					}
					return table;
				}
			}
		}
	}

	static object convert(object value)
	{
		if (value is long) return (int)(long)value;
		if (value is double) return (float)(double)value;
		if (value is DBNull) return null;
		return value;
	}
}

public class DataTable
{
	public List<string> Columns = new List<string>();
	public List<DataRow> Rows = new List<DataRow>();
}

// A missing column throws KeyNotFoundException, as the wrapper's row does.
public class DataRow : Dictionary<string, object>
{
}
