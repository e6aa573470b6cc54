using System.Collections.Generic;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;

// The player's progress: the stars and score of each level played, for the main map, the special event (SE) and the
// special levels (DLC), each map in its own table of the progress database (StreamingAssets/progress.sql makes it).
public static class SqlQuery {

	internal const string dbName = "progress.sqlite";
	const string mainTable = "levels";
	const string seTable = "levelsSE";
	const string dlcTable = "levelsDLC";
	const int levelsPerWorld = 25;

	// copies the database to persistent storage when it is not there yet, as SQLiteQueriesClass and StackSQL do
	static IDbConnection openConnection () {
		string target = Application.persistentDataPath + "/" + dbName;
		if (!File.Exists (target)) {
			Directory.CreateDirectory (Application.persistentDataPath);
			File.Copy (Path.Combine (Application.streamingAssetsPath, dbName), target, true);
		}
		IDbConnection dbconn = new SqliteConnection ("URI=file:" + target);
		dbconn.Open ();
		return dbconn;
	}

	static IDbCommand command (IDbConnection dbconn, string sql, params object[] values) {
		IDbCommand dbcmd = dbconn.CreateCommand ();
		dbcmd.CommandText = sql;
		for (int i = 0; i < values.Length; i++) {
			IDbDataParameter param = dbcmd.CreateParameter ();
			param.ParameterName = "@p" + i;
			param.Value = values [i];
			dbcmd.Parameters.Add (param);
		}
		return dbcmd;
	}

	// the first column of the first row as an int, 0 when there is none or it is NULL
	static int readInt (string sql, params object[] values) {
		using (IDbConnection dbconn = openConnection ())
		using (IDbCommand dbcmd = command (dbconn, sql, values))
		using (IDataReader reader = dbcmd.ExecuteReader ()) {
			return reader.Read () && !reader.IsDBNull (0) ? reader.GetInt32 (0) : 0;
		}
	}

	static void write (string sql, params object[] values) {
		using (IDbConnection dbconn = openConnection ())
		using (IDbCommand dbcmd = command (dbconn, sql, values)) {
			dbcmd.ExecuteNonQuery ();
		}
	}

	// the highest level completed, 0 on a fresh save
	public static int getMaxLevel () { return readInt ("SELECT MAX(level) FROM " + mainTable + " WHERE end = 1"); }
	public static int getMaxLevelSE () { return readInt ("SELECT MAX(level) FROM " + seTable + " WHERE end = 1"); }
	public static int getMaxLevelDLC () { return readInt ("SELECT MAX(level) FROM " + dlcTable + " WHERE end = 1"); }

	public static int getStars (int level) { return readInt ("SELECT stars FROM " + mainTable + " WHERE level = @p0", level); }
	public static int getStarsSE (int level) { return readInt ("SELECT stars FROM " + seTable + " WHERE level = @p0", level); }
	public static int getStarsDLC (int level) { return readInt ("SELECT stars FROM " + dlcTable + " WHERE level = @p0", level); }

	public static int getScore (int level) { return readInt ("SELECT score FROM " + mainTable + " WHERE level = @p0", level); }
	public static int getScoreSE (int level) { return readInt ("SELECT score FROM " + seTable + " WHERE level = @p0", level); }
	public static int getScoreDLC (int level) { return readInt ("SELECT score FROM " + dlcTable + " WHERE level = @p0", level); }

	public static int getAllStars () { return readInt ("SELECT SUM(stars) FROM " + mainTable); }
	public static int getAllStarsSE () { return readInt ("SELECT SUM(stars) FROM " + seTable); }
	public static int getAllStarsDLC () { return readInt ("SELECT SUM(stars) FROM " + dlcTable); }

	// the stars of the main map's levels from..to
	public static int getStarsWorld (int from, int to) {
		return readInt ("SELECT SUM(stars) FROM " + mainTable + " WHERE level BETWEEN @p0 AND @p1", from, to);
	}

	// the levels open on the main map (those completed and the next one), each with its world
	public static Dictionary<int, int> getAvailableLevels () {
		Dictionary<int, int> levels = new Dictionary<int, int> ();
		int open = getMaxLevel () + 1;
		for (int level = 1; level <= open; level++) {
			levels [level] = (level - 1) / levelsPerWorld + 1;
		}
		return levels;
	}

	// a level's row as given: level, stars, end (1 = completed), estado, score
	public static void insertLevel (int level, int stars, int end, int estado, int score) { insert (mainTable, level, stars, end, estado, score); }
	public static void insertLevelSE (int level, int stars, int end, int estado, int score) { insert (seTable, level, stars, end, estado, score); }
	public static void insertLevelDLC (int level, int stars, int end, int estado, int score) { insert (dlcTable, level, stars, end, estado, score); }

	static void insert (string table, int level, int stars, int end, int estado, int score) {
		write ("INSERT OR REPLACE INTO " + table + " (level, stars, end, estado, score) VALUES (@p0, @p1, @p2, @p3, @p4)", level, stars, end, estado, score);
	}

	// a level completed: the level counts as done and keeps its best stars and best score
	public static void saveLevel (int level, int stars, int score) { save (mainTable, level, stars, score); }
	public static void saveLevelSE (int level, int stars, int score) { save (seTable, level, stars, score); }
	public static void saveLevelDLC (int level, int stars, int score) { save (dlcTable, level, stars, score); }

	static void save (string table, int level, int stars, int score) {
		write ("INSERT INTO " + table + " (level, stars, end, estado, score) VALUES (@p0, @p1, 1, 1, @p2) " +
			"ON CONFLICT(level) DO UPDATE SET stars = MAX(stars, excluded.stars), score = MAX(score, excluded.score), end = 1, estado = 1",
			level, stars, score);
	}

	// the special event starts again
	public static void clearDBSE () { write ("DELETE FROM " + seTable); }
}
