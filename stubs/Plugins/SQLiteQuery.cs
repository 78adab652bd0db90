// Stand-in for the SQLite plug-in's query wrapper the game used to read its data tables:
// a query opened on a database file, stepped row by row, columns read by name. Built on
// Microsoft.Data.Sqlite; Execute runs a SQL script (used to build the database file).
using System;
using Microsoft.Data.Sqlite;

public class SQLiteQuery : IDisposable
{
	SqliteConnection connection_;
	SqliteCommand command_;
	SqliteDataReader reader_;

	// Opens the existing database file read-only and runs the query; Step() moves to each row.
	public SQLiteQuery(string dbPath, string sql)
	{
		connection_ = Open(dbPath, SqliteOpenMode.ReadOnly);
		command_ = connection_.CreateCommand();
		command_.CommandText = sql;
		reader_ = command_.ExecuteReader();
	}

	public bool Step()
	{
		return reader_.Read();
	}

	public int GetInteger(string col)
	{
		int i = reader_.GetOrdinal(col);
		return reader_.IsDBNull(i) ? 0 : (int)reader_.GetInt64(i);
	}

	public string GetString(string col)
	{
		int i = reader_.GetOrdinal(col);
		return reader_.IsDBNull(i) ? null : reader_.GetString(i);
	}

	public double GetDouble(string col)
	{
		int i = reader_.GetOrdinal(col);
		return reader_.IsDBNull(i) ? 0.0 : reader_.GetDouble(i);
	}

	public void Release()
	{
		reader_?.Dispose();
		command_?.Dispose();
		connection_?.Dispose();
		reader_ = null;
		command_ = null;
		connection_ = null;
	}

	public void Dispose()
	{
		Release();
	}

	// Runs every statement of the SQL text on the database file (created if missing), in one transaction.
	public static void Execute(string dbPath, string sql)
	{
		using (SqliteConnection connection = Open(dbPath, SqliteOpenMode.ReadWriteCreate))
		using (SqliteTransaction transaction = connection.BeginTransaction())
		using (SqliteCommand command = connection.CreateCommand())
		{
			command.Transaction = transaction;
			command.CommandText = sql;
			command.ExecuteNonQuery();
			transaction.Commit();
		}
	}

	// No pooling: a rebuilt file must not be read through a connection kept open on the old one.
	static SqliteConnection Open(string dbPath, SqliteOpenMode mode)
	{
		SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder { DataSource = dbPath, Mode = mode, Pooling = false };
		SqliteConnection connection = new SqliteConnection(builder.ToString());
		connection.Open();
		return connection;
	}
}
