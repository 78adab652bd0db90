// Stands in for the game's server: its copy of the game's tables. The data file the game ships
// (GameData.sql) is loaded into an in-memory SQLite database and read with parameterised queries.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

namespace GameServer
{
	/// <summary>One table row by column name.</summary>
	internal class Row : Dictionary<string, object>
	{
		public Row() : base(StringComparer.OrdinalIgnoreCase) { }

		public int I(string _col) { return Convert.ToInt32(this[_col]); }
		public double D(string _col) { return Convert.ToDouble(this[_col]); }
		public string S(string _col) { return Convert.ToString(this[_col]); }
	}

	internal class Tables : IDisposable
	{
		readonly SqliteConnection db_;

		public Tables(string _sqlPath)
		{
			db_ = new SqliteConnection("Data Source=:memory:");
			db_.Open();
			using (SqliteCommand cmd = db_.CreateCommand())
			{
				cmd.CommandText = File.ReadAllText(_sqlPath);
				cmd.ExecuteNonQuery();
			}
		}

		public List<Row> Query(string _sql, params object[] _args)
		{
			List<Row> rows = new List<Row>();
			using (SqliteCommand cmd = db_.CreateCommand())
			{
				cmd.CommandText = _sql;
				for (int i = 0; i < _args.Length; i++)
					cmd.Parameters.AddWithValue("$" + i, _args[i]);
				using (SqliteDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						Row row = new Row();
						for (int c = 0; c < reader.FieldCount; c++)
							row[reader.GetName(c)] = reader.GetValue(c);
						rows.Add(row);
					}
				}
			}
			return rows;
		}

		/// <summary>The first row the query finds, or null.</summary>
		public Row One(string _sql, params object[] _args)
		{
			List<Row> rows = Query(_sql, _args);
			return rows.Count > 0 ? rows[0] : null;
		}

		/// <summary>Row of table _table whose ID is _id, or null.</summary>
		public Row ById(string _table, int _id)
		{
			return One("SELECT * FROM " + _table + " WHERE ID = $0", _id);
		}

		public int GlobalInt(int _id)
		{
			return ById("RV3_GlobalWeightTable_INT", _id).I("Value");
		}

		public double GlobalReal(int _id)
		{
			return ById("RV3_GlobalWeightTable_REAL", _id).D("Value");
		}

		public void Dispose()
		{
			db_.Dispose();
		}
	}
}
