/*
 * Answers the menu's count questions by opening a fresh SQLite connection per call, building a
 * COUNT(*) query narrowed by category, then stage, then level, and closing the connection before
 * returning. The static wrappers choose database and table: SOLVEDLEVELS in the game-state file
 * for solved counts and checks, QUESTION in the question file for level counts.
 */
using System;
using Mono.Data.Sqlite;

/// <summary>
/// One open SQLite connection, and the counts the screens read from the question and game-state
/// databases.
/// </summary>
public class MyDatabaseManager
{
	SqliteConnection dbConnection;
	SqliteCommand dbCommand;

	public MyDatabaseManager(string connectionString)
	{
		dbConnection = new SqliteConnection(connectionString);
		dbConnection.Open();
		dbCommand = dbConnection.CreateCommand();
	}

	public SqliteDataReader ExecuteQuery(string sqlQuery)
	{
		dbCommand.CommandText = sqlQuery;
		return dbCommand.ExecuteReader();
	}

	public void CloseSqlConnection()
	{
		dbCommand.Dispose();
		dbConnection.Close();
	}

	public static int GetNumberOfSolvedLevelFromDB(int category)
	{
		return CountRows(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "SOLVEDLEVELS", category);
	}

	public static int GetNumberOfSolvedLevelFromDB(int category, int stage)
	{
		return CountRows(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "SOLVEDLEVELS", category, stage);
	}

	/// <summary>
	/// True when at least one matching row exists, so duplicate rows for one level still give true.
	/// </summary>
	public static bool VerifyIfSolvedLevelFromDB(int category, int stage, int level)
	{
		return CountRows(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "SOLVEDLEVELS", category, stage, level) > 0;
	}

	public static int LoadNumberOfLevelsFromDB(int category)
	{
		return CountRows(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION, "QUESTION", category);
	}

	public static int LoadNumberOfLevelsFromDB(int category, int stage)
	{
		return CountRows(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION, "QUESTION", category, stage);
	}

	/// <summary>
	/// Counts the rows of the table whose category, then stage, then level equal the given values.
	/// </summary>
	static int CountRows(string connectionString, string table, params int[] values)
	{
		string[] columns = { "category", "stage", "level" };
		MyDatabaseManager dbManager = new MyDatabaseManager(connectionString);
		// The "where 1" base lets each filter be appended with " and " for any count of values;
		// values (2, 1) give "Select COUNT(*) from SOLVEDLEVELS where 1 and category=@category and
		// stage=@stage".
		string SQLquery = "Select COUNT(*) from " + table + " where 1";
		for (int i = 0; i < values.Length; i++)
		{
			SQLquery += " and " + columns[i] + "=@" + columns[i];
			// Values bind to columns by position, so the first is always the category and a stage
			// can't be given without one.
			dbManager.dbCommand.Parameters.AddWithValue("@" + columns[i], values[i]);
		}
		dbManager.dbCommand.CommandText = SQLquery;
		int count = Convert.ToInt32(dbManager.dbCommand.ExecuteScalar());
		dbManager.CloseSqlConnection();
		return count;
	}
}
