/*
 * Reads the selected player name from an SQLite database at a fixed device path, and writes score
 * rows to the same database. Each method opens its own connection, logs and swallows any
 * exception, and closes the connection in finally, so callers never receive an error.
 */
using System;
using UnityEngine;  
using System.Data;
using Mono.Data.Sqlite;  
  
// Set connection string, querystring and execute query  
public class SQLITECLASS  
{  
	private string db_path = "/data/data/com.syvero.smartbasketball/files/db_smartbasketball_sqlite.db";

	public string getPlayerName() {
		string conn = "Data Source=" + db_path; 
		Debug.Log("CONN STR............." + conn);
		string q_Select = "SELECT player_name FROM tbl_current_selection;";

		SqliteConnection dbconn = new SqliteConnection(conn);
		try {
			
			dbconn.Open ( );
		 
			// Define Query  and Execute
			using SqliteCommand dbcmd = new SqliteCommand(q_Select, dbconn);
			using SqliteDataReader reader = dbcmd.ExecuteReader(CommandBehavior.CloseConnection);
			if (reader.HasRows) {
				while(reader.Read()) {
					// Returns the first row's name; the finally block still closes the connection.
					return Convert.ToString(reader["player_name"]);
				}
			} else {
				Debug.Log("Database contains no records");
			}
		}  catch (Exception e) {
			Debug.Log(e.ToString( ));
		}

		finally {
			// Close it finally  
			dbconn.Close ( );
		}
		
		// Reached when the table has no rows or an exception was logged.
		return string.Empty;
		
	} // end of getPlayerName
	

    public void insertScoreToDB(string player_name, int player_score, int max_stage_no, int count_clean_shot) {
		string conn = "Data Source=" + db_path; 
		
		// The placeholders carry no names, so the values are matched by the order of the Add
		// calls, which follows this column list.
		string q_Insert = "INSERT INTO  tbl_score (player_name, player_score, player_country, max_stage_no, count_clean_shot ) Values (?, ?, ?, ?, ?); ";
		
		SqliteConnection dbconn = new SqliteConnection(conn);
		try {	
			dbconn.Open ( );

			var p0 = new SqliteParameter ();
			p0.ParameterName = "@pplayer_name";
			p0.DbType = DbType.String;
			p0.Value = player_name;
				
			var p1 = new SqliteParameter ();
			p1.ParameterName = "@pplayer_score";
			p1.DbType = DbType.Int32;
			p1.Value = player_score;
				
			var p2 = new SqliteParameter ();
			p2.ParameterName = "@pplayer_country";
			p2.DbType = DbType.String;
			// Country is always stored as an empty string.
			p2.Value = string.Empty;
				
			var p3 = new SqliteParameter ();
			p3.ParameterName = "@pmax_stage_no";
			p3.DbType = DbType.Int32;
			p3.Value = max_stage_no;
				
			var p4 = new SqliteParameter ();
			p4.ParameterName = "@pcount_clean_shot";
			p4.DbType = DbType.Int32;
			p4.Value = count_clean_shot;
				
			Debug.Log("#### Insert SQL....." + q_Insert);
				
			// Define Query  and Execute
			using SqliteCommand dbcmd = new SqliteCommand(q_Insert, dbconn);
			dbcmd.Parameters.Add(p0);
			dbcmd.Parameters.Add(p1);
			dbcmd.Parameters.Add(p2);
			dbcmd.Parameters.Add(p3);
			dbcmd.Parameters.Add(p4);
			// A failed insert is only logged, and the caller gets no signal.
			dbcmd.ExecuteNonQuery();
		}  catch (Exception e) {
			Debug.Log(e.ToString( ));
		}

		finally {
			// Close it finally  
			dbconn.Close ( );
		}

	}
	
} // end of class
