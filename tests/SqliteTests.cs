using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;
using Xunit;

public class SqliteTests
{
	// The device's part: the database at the path that SQLITECLASS names, made from the schema.
	static readonly string DbPath = (string)typeof(SQLITECLASS).GetField("db_path", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(new SQLITECLASS());

	static SqliteConnection Database()
	{
		Directory.CreateDirectory(Path.GetDirectoryName(DbPath));
		// Deleted so each test gets a fresh schema and no rows left from another test.
		File.Delete(DbPath);
		var db = new SqliteConnection("Data Source=" + DbPath);
		db.Open();
		new SqliteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "score_database.sql")), db).ExecuteNonQuery();
		return db;
	}

	[Fact]
	public void StoresScoresAndReadsSelectedPlayer()
	{
		using (var db = Database())
		{
			var sqlite = new SQLITECLASS();
			// No selection row yet, so the name is empty.
			Assert.Equal(string.Empty, sqlite.getPlayerName());
			var select = new SqliteCommand("INSERT INTO tbl_current_selection (player_name) VALUES (@name)", db);
			select.Parameters.Add(new SqliteParameter("@name", "Alice"));
			select.ExecuteNonQuery();
			Assert.Equal("Alice", sqlite.getPlayerName());

			sqlite.insertScoreToDB("Alice", 27, 2, 3);
			sqlite.insertScoreToDB("Bob", 9, 1, 0);
			var rows = new List<string>();
			// Ordered by rowid so rows come back in insertion order.
			var reader = new SqliteCommand("SELECT player_name, player_score, player_country, max_stage_no, count_clean_shot FROM tbl_score ORDER BY rowid", db).ExecuteReader();
			while (reader.Read()) rows.Add(string.Join(",", reader[0], reader[1], reader[2], reader[3], reader[4]));
			// No country is passed, so that column is empty.
			Assert.Equal(new[] { "Alice,27,,2,3", "Bob,9,,1,0" }, rows);
		}
	}
}
