/*
 * Stores and reads game progress in a SQLite file kept under Application.persistentDataPath. It
 * holds the version and map position, per-level state and stars, coins, power-up counts, character
 * stock and unlock flags, and level requirements. Nearly every public method first calls
 * openConnection, which seeds that file from the copy shipped in streaming assets when it is
 * missing. It then opens its own connection, runs its statement, reads any rows and closes reader,
 * command and connection in that order. No connection is kept between calls, and the static
 * conn_db string is the only shared state. DeleteBD and DeleteBD2 overwrite the file outright,
 * whereas openConnection, cleanDB and SelectLevelsOpen copy it only when it is absent.
 */
using UnityEngine;
using System.Data;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using System.IO;

public class SQLiteQueriesClass {

	/// <summary>
	/// Connection string of the form "URI=file:" plus the persistent database path. Each method
	/// that opens a connection reassigns it first, so none relies on an earlier call having set it.
	/// </summary>
	private static string conn_db;

	/// <summary>
	/// Binds a named value to the command so it reaches SQLite as data rather than as part of the
	/// SQL text. A null value is bound as an empty string, so a null name matches rows whose name
	/// is "" rather than comparing against NULL.
	/// </summary>
	static void addParameter(IDbCommand cmd, string name, object value){
		IDbDataParameter param = cmd.CreateParameter ();
		param.ParameterName = name;
		param.Value = value ?? string.Empty;
		cmd.Parameters.Add (param);
	}

	/// <summary>
	/// Runs caller-built SQL as given, with no parameters. ExecuteReader is used even for
	/// statements that return no rows, and the reader is closed at once, so only the statement's
	/// effect remains.
	/// </summary>
	public static void InsertQuery(string query){

		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		string sqlQuery = query;
		dbcmd.CommandText = sqlQuery;
		IDataReader reader = dbcmd.ExecuteReader();

		// clean up: close reader objects
		reader.Close(); 
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;
	}

	/// <summary>
	/// Seeds the writable database on first use: when no file exists under persistentDataPath, the
	/// packaged copy from streamingAssetsPath is written there. Later calls find the file and
	/// change nothing, so progress saved earlier survives. Each query method calls this before
	/// opening its connection so the tables are in place when the SQL runs.
	/// </summary>
	static void openConnection(){

		string sourcePath = System.IO.Path.Combine (Application.streamingAssetsPath, "towertroopers_db.sqlite"); 

		if (!System.IO.File.Exists (Application.persistentDataPath + "/towertroopers_db.sqlite")) {
			// On Android the streaming assets sit inside the application package, where System.IO
			// cannot read them, so the file is loaded through WWW and its bytes are written out.
			// The empty loop spins until isDone, blocking the calling thread until the load
			// finishes. Other platforms get a plain file copy.
			if (Application.platform == RuntimePlatform.Android) {
				WWW loadDB = new WWW (sourcePath); 
				while (!loadDB.isDone) {
				} 
				System.IO.File.WriteAllBytes (Application.persistentDataPath + "/towertroopers_db.sqlite", loadDB.bytes);
			} else {
				// The overwrite flag is true, but this branch only runs when the target file is
				// absent.
				System.IO.File.Copy (sourcePath, Application.persistentDataPath + "/towertroopers_db.sqlite", true);

			}
		}

	}

	/// <summary>
	/// Performs the same copy-if-missing step as openConnection. It opens no connection and leaves
	/// an existing file, with its data, untouched.
	/// </summary>
	public static void cleanDB(){

		string sourcePath = System.IO.Path.Combine (Application.streamingAssetsPath, "towertroopers_db.sqlite"); 

		if (!System.IO.File.Exists (Application.persistentDataPath + "/towertroopers_db.sqlite")) {
			if (Application.platform == RuntimePlatform.Android) {
				WWW loadDB = new WWW (sourcePath); 
				while (!loadDB.isDone) {
				} 
				System.IO.File.WriteAllBytes (Application.persistentDataPath + "/towertroopers_db.sqlite", loadDB.bytes);
			} else {
				System.IO.File.Copy (sourcePath, Application.persistentDataPath + "/towertroopers_db.sqlite", true);

			}
		}

	}

	/// <summary>
	/// Adds an InfoGame row holding the given version with mapPosition 0. Earlier rows stay, so
	/// repeated calls accumulate rows that getVersion later picks from.
	/// </summary>
	public static void insertaVersion(string version){

		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		string sqlQuery = "INSERT INTO InfoGame (version,mapPosition) VALUES (@version,0)";
		dbcmd.CommandText = sqlQuery;
		addParameter (dbcmd, "@version", version);
		IDataReader reader = dbcmd.ExecuteReader();

		// clean up: close reader objects
		reader.Close(); 
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

	}


	public static string getVersion()
	{

		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		// With several rows, the one whose version sorts highest under SQLite's ordering for that
		// column is returned. With no rows the loop never runs and the empty string is returned.
		string sqlQuery = "SELECT version from InfoGame ORDER BY version DESC LIMIT 1";
		dbcmd.CommandText = sqlQuery;


		IDataReader reader = dbcmd.ExecuteReader();
		string lastVersion = string.Empty;

		while (reader.Read())
		{
			lastVersion =reader.GetString(0);
		}

		// clean up: close reader objects
		reader.Close();
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;
		return lastVersion;
	}

	public static void mapPosition(int mapPos)
	{

		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		// There is no WHERE clause, so every InfoGame row gets the value. For example,
		// mapPosition(3) builds "UPDATE InfoGame SET mapPosition=3".
		string sqlQuery = "UPDATE InfoGame SET mapPosition=" + mapPos;
		dbcmd.CommandText = sqlQuery;


		IDataReader reader = dbcmd.ExecuteReader();
	

		// clean up: close reader objects
		reader.Close();
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

	}
	public static int GetmapPosition()
	{

		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		string sqlQuery = "SELECT mapPosition FROM InfoGame";
		dbcmd.CommandText = sqlQuery;


		IDataReader reader = dbcmd.ExecuteReader();
		int mapPos = 0;
		// Rows come back without ORDER BY, so with several InfoGame rows the value kept is from
		// whichever row SQLite returns last. With no rows, 0 is returned.
		while (reader.Read()) {
			mapPos = reader.GetInt32 (0);
		}

		// clean up: close reader objects
		reader.Close();
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return mapPos;
	}


	public static int getStatusLevel(int level)
	{
		int estado = 0;
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		// For example, getStatusLevel(5) sends "SELECT estado from level where level = 5". It
		// returns 0 when no row matches, and the last row read when several do.
		string sqlQuery = "SELECT estado from level where level = " + level ;
		dbcmd.CommandText = sqlQuery;


		IDataReader reader = dbcmd.ExecuteReader();
		while (reader.Read())
		{
			estado =reader.GetInt32(0);
		}

		// clean up: close reader objects
		reader.Close();
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;
		return estado;
	}

	public static void setStatusLevel(int estado, int level)
	{

		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		// For example, setStatusLevel(2, 4) builds "UPDATE level Set estado = 2 WHERE level = 4".
		// If no row for level 4 exists, nothing changes, so insertStatusLevel has to have created
		// it first.
		string sqlQuery = "UPDATE level Set estado = " + estado + " WHERE level = " + level;
		dbcmd.CommandText = sqlQuery;


		IDataReader reader = dbcmd.ExecuteReader();


		// clean up: close reader objects
		reader.Close();
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

	}

	public static void insertStatusLevel(int estado, int level)
	{
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		string user = "user1";
		// For example, insertStatusLevel(1, 3) builds "INSERT INTO level (level,stars,end, estado,
		// user) VALUES  (3,0,0,1,'user1')". Stars and end start at 0, and the user column is
		// always "user1".
		string sqlQuery = "INSERT INTO level (level,stars,end, estado, user) VALUES  ("+ level +",0,0," +estado +",'" + user +"')";
		dbcmd.CommandText = sqlQuery;


		IDataReader reader = dbcmd.ExecuteReader();


		// clean up: close reader objects
		reader.Close();
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

	}

	public static void unlockCharacter(string nameChar)
	{
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		// Sets unlocked to 1 on each row with that name. An unknown name changes no rows and
		// raises no error.
		string sqlQuery = "UPDATE Characters SET unlocked = 1 WHERE name = @nameChar";
		dbcmd.CommandText = sqlQuery;
		addParameter (dbcmd, "@nameChar", nameChar);


		IDataReader reader = dbcmd.ExecuteReader();


		// clean up: close reader objects
		reader.Close();
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

	}


	/// <summary>
	/// Takes the whole SELECT from the caller and performs the copy-if-missing step inline rather
	/// than through openConnection. Column 0 of each row is read as an int and appended in the
	/// order SQLite returns the rows, so a query with no rows yields an empty list.
	/// </summary>
	public static List<int> SelectLevelsOpen(string query){

		List<int> levels = new List<int> ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		string sourcePath = System.IO.Path.Combine (Application.streamingAssetsPath, "towertroopers_db.sqlite"); 

		if (!System.IO.File.Exists (Application.persistentDataPath + "/towertroopers_db.sqlite")) {
			if (Application.platform == RuntimePlatform.Android) {
				WWW loadDB = new WWW (sourcePath); 
				while (!loadDB.isDone) {
				} 
				System.IO.File.WriteAllBytes (Application.persistentDataPath + "/towertroopers_db.sqlite", loadDB.bytes);
			} else {
				System.IO.File.Copy (sourcePath, Application.persistentDataPath + "/towertroopers_db.sqlite", true);

			}
		}
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();


		string sqlQuery = query;
		
		dbcmd.CommandText = sqlQuery;
		IDataReader reader = dbcmd.ExecuteReader();
		while (reader.Read())
		{
			levels.Add (reader.GetInt32(0));
		}

		// clean up: close reader objects
		reader.Close(); 
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return levels;
	}

	public static List<int> getAllLevels(){

		List<int> levels = new List<int> ();
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 

		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		// Collects every stored level number, including repeats if a level has several rows.
		// Without ORDER BY, the order is whatever SQLite returns.
		string sqlQuery = "SELECT level From level";
		dbcmd.CommandText = sqlQuery;
		IDataReader reader = dbcmd.ExecuteReader();
		while (reader.Read())
		{
			levels.Add (reader.GetInt32(0));
		}

		// clean up: close reader objects
		reader.Close(); 
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return levels;
	}



	public static void insertCoins(int coins)
	{

		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		// Each call adds a new Wallet row for 'player1' rather than changing an existing one. For
		// example, insertCoins(50) sends "INSERT INTO Wallet (user,cant_coins ) VALUES
		// ('player1',50)".
		string sqlQuery = "INSERT INTO Wallet (user,cant_coins ) VALUES ('player1'," +coins +")" ;
		dbcmd.CommandText = sqlQuery;


		IDataReader reader = dbcmd.ExecuteReader();
	

		// clean up: close reader objects
		reader.Close();
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

	}

	public static int getCoins(){

		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		string sqlQuery = "SELECT cant_coins FROM Wallet ";
		dbcmd.CommandText = sqlQuery;
		IDataReader reader = dbcmd.ExecuteReader();
		int coins = 0;
		// With several Wallet rows, only the last one read is returned, not a sum, so the result
		// depends on SQLite's row order. An empty Wallet yields 0.
		while (reader.Read())
		{
			coins = reader.GetInt32(0);
		}

		// clean up: close reader objects
		reader.Close(); 
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return coins;

	}

	public static int getStars( int level){

		int stars = 0;
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		// For example, if level 2 has rows with stars 1 and 3, the query returns 3.
		string sqlQuery = "SELECT MAX(stars) FROM level WHERE level = " + level;
		dbcmd.CommandText = sqlQuery;
		IDataReader reader = dbcmd.ExecuteReader();
		while (reader.Read())
		{
			// MAX returns exactly one row even when nothing matches, with NULL in that case. This
			// check then leaves stars at 0 instead of calling GetInt32 on NULL.
			if (!reader.IsDBNull(0))
				stars = reader.GetInt32(0);
		}

		// clean up: close reader objects
		reader.Close(); 
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return stars;
	}

	public static void deleteData(){
	
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		// Clears level, PowerUps and Wallet in that order on one command, closing each reader
		// before the text changes and the command runs again. Rows in Characters, InfoGame and
		// Requeriments are kept, so unlock flags, character counts and map position survive.
		string sqlQuery = "DELETE FROM level";
		dbcmd.CommandText = sqlQuery;
		IDataReader reader = dbcmd.ExecuteReader();
		reader.Close ();
		reader = null;
		sqlQuery = "DELETE FROM PowerUps";
		dbcmd.CommandText = sqlQuery;
		reader = dbcmd.ExecuteReader();
		reader.Close ();
		reader = null;
		sqlQuery = "DELETE FROM Wallet";
		dbcmd.CommandText = sqlQuery;
		reader = dbcmd.ExecuteReader();
		reader.Close ();
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

	}

	public static int getPower(string power){
		
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();
		int cant = 0;

		string sqlQuery = "SELECT cant FROM PowerUps WHERE name = @power";
		dbcmd.CommandText = sqlQuery;
		addParameter (dbcmd, "@power", power);


		IDataReader reader = dbcmd.ExecuteReader();


		// Keeps the cant of the power-up row with that name, or 0 if there is none. With duplicate
		// names, the last row read wins.
		while (reader.Read())
		{
			cant = reader.GetInt32(0);
		}

		// clean up: close reader objects
		reader.Close();
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return cant;

	}

	/// <summary>
	/// Inserts a new PowerUps row with the given count rather than changing an existing one. If the
	/// name already has a row, both rows remain, and getPower then returns whichever is read last.
	/// </summary>
	public static void resetPower(int cant,string power){

		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();
		string sqlQuery = "INSERT INTO PowerUps (cant,name) VALUES ("+cant +",@power)";
		dbcmd.CommandText = sqlQuery;
		addParameter (dbcmd, "@power", power);


		IDataReader reader = dbcmd.ExecuteReader();

		// clean up: close reader objects
		reader.Close();
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

	}

	public static void insertPower(int cant, string power){

		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 

		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();
		string sqlQuery = "UPDATE PowerUps SET cant =" + cant + " WHERE name = @power";
		dbcmd.CommandText = sqlQuery;
		addParameter (dbcmd, "@power", power);

		IDataReader reader = dbcmd.ExecuteReader();

		// clean up: close reader objects
		reader.Close();
		reader = null;

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;
	}

	/// <summary>
	/// Maps each character name required by the level to its count. For example, rows ("a", 2) and
	/// ("b", 1) for level 4 give a two-entry dictionary with those pairs.
	/// </summary>
	public static Dictionary <string,int> getRequeriments(int level){

		Dictionary<string,int> requeriments = new Dictionary<string, int> ();
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		string sqlQuery = "SELECT character,cant FROM Requeriments WHERE level =" + level;
		dbcmd.CommandText = sqlQuery;

		IDataReader reader = dbcmd.ExecuteReader();
		SqliteConnection connection;
		SqliteCommand command;
		SqliteDataReader sqlReader;
		connection = new SqliteConnection (conn_db);
		connection.Open ();
		command = new SqliteCommand(sqlQuery, connection);
		sqlReader = command.ExecuteReader ();

		// Each row becomes one entry. Dictionary.Add throws ArgumentException if the same
		// character appears twice for this level, so a repeated row fails rather than being
		// silently dropped.
		while (sqlReader.Read()) {
			requeriments.Add(sqlReader.GetString(0),sqlReader.GetInt32(1));
		}

		sqlReader.Close ();
		sqlReader = null;
		reader.Close ();
		command.Dispose ();
		connection.Close ();


		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return requeriments;
	}

	/// <summary>
	/// Returns the count required of one character for one level, or 0 when no such requirement row
	/// exists. The name is bound separately on each command because parameters belong to a single
	/// command object.
	/// </summary>
	public static int getRequerimentLevelChar(int level,string charName){

		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		string sqlQuery = "SELECT cant FROM Requeriments WHERE level =" + level + " AND character = @charName";
		dbcmd.CommandText = sqlQuery;
		addParameter (dbcmd, "@charName", charName);

		IDataReader reader = dbcmd.ExecuteReader();
		SqliteConnection connection;
		SqliteCommand command;
		SqliteDataReader sqlReader;
		connection = new SqliteConnection (conn_db);
		connection.Open ();
		command = new SqliteCommand(sqlQuery, connection);
		addParameter (command, "@charName", charName);
		sqlReader = command.ExecuteReader ();
		int requeriment = 0;
		while (sqlReader.Read()) {
			requeriment = sqlReader.GetInt32(0);
		}

		sqlReader.Close ();
		sqlReader = null;
		reader.Close ();
		command.Dispose ();
		connection.Close ();


		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return requeriment;
	}
		

	/// <summary>
	/// Returns the cant stored for that character, or 0 when the name is not found; with duplicate
	/// names, the last row read wins.
	/// </summary>
	public static int getCantChars(string charName){
		int cant = 0;
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		string sqlQuery = "SELECT cant FROM Characters WHERE name = @charName";
		dbcmd.CommandText = sqlQuery;
		addParameter (dbcmd, "@charName", charName);

		IDataReader reader = dbcmd.ExecuteReader();
		SqliteConnection connection;
		SqliteCommand command;
		SqliteDataReader sqlReader;
		connection = new SqliteConnection (conn_db);
		connection.Open ();
		command = new SqliteCommand(sqlQuery, connection);
		addParameter (command, "@charName", charName);
		sqlReader = command.ExecuteReader ();

		while (sqlReader.Read()) {
			cant = sqlReader.GetInt32(0);
		}

		sqlReader.Close ();
		sqlReader = null;
		reader.Close ();
		command.Dispose ();
		connection.Close ();


		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return cant;
	}

	/// <summary>
	/// Same lookup as getCantChars, but for maxStorage. It returns 0 when the name is absent.
	/// </summary>
	public static int getMaxStorage(string charName){
		int cant = 0;
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		string sqlQuery = "SELECT maxStorage FROM Characters WHERE name = @charName";
		dbcmd.CommandText = sqlQuery;
		addParameter (dbcmd, "@charName", charName);

		IDataReader reader = dbcmd.ExecuteReader();
		SqliteConnection connection;
		SqliteCommand command;
		SqliteDataReader sqlReader;
		connection = new SqliteConnection (conn_db);
		connection.Open ();
		command = new SqliteCommand(sqlQuery, connection);
		addParameter (command, "@charName", charName);
		sqlReader = command.ExecuteReader ();

		while (sqlReader.Read()) {
			cant = sqlReader.GetInt32(0);
		}

		sqlReader.Close ();
		sqlReader = null;
		reader.Close ();
		command.Dispose ();
		connection.Close ();


		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return cant;
	}

	public static void setChar(string charName,int cant){

		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		// For example, a cant of 5 builds "UPDATE Characters SET cant=5 WHERE name=@charName". The
		// value replaces the stored count rather than adding to it, and only existing rows change.
		string sqlQuery = "UPDATE Characters SET cant=" + cant + " WHERE name=@charName";
		dbcmd.CommandText = sqlQuery;
		addParameter (dbcmd, "@charName", charName);


		IDataReader reader = dbcmd.ExecuteReader();

		SqliteConnection connection;
		SqliteCommand command;
		SqliteDataReader sqlReader;
		connection = new SqliteConnection (conn_db);
		connection.Open ();
		command = new SqliteCommand(sqlQuery, connection);
		addParameter (command, "@charName", charName);
		sqlReader = command.ExecuteReader();


		sqlReader.Close();
		sqlReader = null;
		reader.Close ();
		command.Dispose ();
		connection.Close ();



		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;
	}

	/// <summary>
	/// Writes the packaged database over the writable one without checking whether it already
	/// exists, so all saved progress in it is replaced. It uses the same Android/WWW split as
	/// openConnection.
	/// </summary>
	public static void DeleteBD(){

		string sourcePath = System.IO.Path.Combine (Application.streamingAssetsPath, "towertroopers_db.sqlite"); 

		if (Application.platform == RuntimePlatform.Android) {
			WWW loadDB = new WWW (sourcePath); 
			while (!loadDB.isDone) {
			} 
			System.IO.File.WriteAllBytes (Application.persistentDataPath + "/towertroopers_db.sqlite", loadDB.bytes);
		} else {
			System.IO.File.Copy (sourcePath, Application.persistentDataPath + "/towertroopers_db.sqlite", true);

		}
	}

	/// <summary>
	/// Copies a different packaged file, towertroopers_db_hack.sqlite, onto the same writable path,
	/// replacing saved progress with that file's contents.
	/// </summary>
	public static void DeleteBD2(){

		string sourcePath = System.IO.Path.Combine (Application.streamingAssetsPath, "towertroopers_db_hack.sqlite"); 

		if (Application.platform == RuntimePlatform.Android) {
			WWW loadDB = new WWW (sourcePath); 
			while (!loadDB.isDone) {
			} 
			System.IO.File.WriteAllBytes (Application.persistentDataPath + "/towertroopers_db.sqlite", loadDB.bytes);
		} else {
			System.IO.File.Copy (sourcePath, Application.persistentDataPath + "/towertroopers_db.sqlite", true);

		}
	}
		
	/// <summary>
	/// Returns only characters with unlocked = 1, keyed by name, each CharClass filled with Name,
	/// Cant and CantStorage from columns 0 to 2. A repeated name makes Dictionary.Add throw
	/// ArgumentException.
	/// </summary>
	public static Dictionary <string,CharClass> getChars(){

		Dictionary<string, CharClass> charList = new Dictionary<string, CharClass> ();
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		string sqlQuery = "SELECT name,cant,maxStorage FROM Characters WHERE unlocked = 1";
		dbcmd.CommandText = sqlQuery;

		IDataReader reader = dbcmd.ExecuteReader();
		SqliteConnection connection;
		SqliteCommand command;
		SqliteDataReader sqlReader;
		connection = new SqliteConnection (conn_db);
		connection.Open ();
		command = new SqliteCommand(sqlQuery, connection);
		sqlReader = command.ExecuteReader ();

		while (sqlReader.Read()) {
			CharClass charnuevo = new CharClass ();
			charnuevo.Name=sqlReader.GetString (0);
			charnuevo.Cant=sqlReader.GetInt32 (1);
			charnuevo.CantStorage = sqlReader.GetInt32 (2);
			charList.Add(sqlReader.GetString(0),charnuevo);
		}

		sqlReader.Close ();
		sqlReader = null;
		reader.Close ();
		command.Dispose ();
		connection.Close ();


		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return charList;
	}

	public static int getFinishedLevel(int level){
		
		int ended = 0;
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		// For example, getFinishedLevel(6) sends "SELECT end FROM level WHERE level=6". It returns
		// 0 when no row matches, otherwise the value from the last row read.
		string sqlQuery = "SELECT end FROM level WHERE level=" + level;
		dbcmd.CommandText = sqlQuery;
		IDataReader reader = dbcmd.ExecuteReader();

		SqliteConnection connection;
		SqliteCommand command;
		SqliteDataReader sqlReader;
		connection = new SqliteConnection (conn_db);
		connection.Open ();
		command = new SqliteCommand(sqlQuery, connection);
		sqlReader = command.ExecuteReader();
		while(sqlReader.Read())
		{
			ended = sqlReader.GetInt32(0);
		}

		sqlReader.Close ();
		sqlReader = null;
		reader.Close ();
		command.Dispose ();
		connection.Close ();

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return ended;
	}

	public static int getCostoChar(string charname){
		int cost = 0;
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();
		// SQLite table names are case-insensitive, so "characters" addresses the same table as
		// "Characters" elsewhere. An unknown name leaves cost at 0.
		string sqlQuery = "SELECT costo FROM characters Where name=@charname";
		dbcmd.CommandText = sqlQuery;
		addParameter (dbcmd, "@charname", charname);


		IDataReader reader = dbcmd.ExecuteReader();
		SqliteConnection connection;
		SqliteCommand command;
		SqliteDataReader sqlReader;
		connection = new SqliteConnection (conn_db);
		connection.Open ();
		command = new SqliteCommand(sqlQuery, connection);
		addParameter (command, "@charname", charname);
		sqlReader = command.ExecuteReader();
		while(sqlReader.Read())
		{
			cost= sqlReader.GetInt32(0);
		}

		sqlReader.Close ();
		sqlReader = null;
		reader.Close ();
		command.Dispose ();
		connection.Close ();

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return cost;
	}

	public static void updateLevel(int stars,int estado,int ended,int level){
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		// For example, updateLevel(3, 1, 1, 7) builds "UPDATE level SET end=1,stars=3,estado=1
		// where level=7". The parameter order (stars, estado, ended, level) differs from the
		// column order in the SQL. Every row for that level gets the values, and a level with no
		// row is left unchanged.
		string sqlQuery="UPDATE level SET end=" + ended +",stars="+stars+",estado="+ estado +" where level=" + level;
		dbcmd.CommandText = sqlQuery;


		IDataReader reader = dbcmd.ExecuteReader();


		SqliteConnection connection;
		SqliteCommand command;
		SqliteDataReader sqlReader;
		connection = new SqliteConnection (conn_db);
		connection.Open ();
		command = new SqliteCommand(sqlQuery, connection);
		sqlReader = command.ExecuteReader();



		sqlReader.Close ();
		sqlReader = null;
		reader.Close ();
		command.Dispose ();
		connection.Close ();


		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null; 

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;
	}

	/// <summary>
	/// Returns the stored unlocked value, or 0 for an unknown name, so an absent character reads
	/// the same as a locked one.
	/// </summary>
	public static int isUnlocked(string character){
		int unlocked = 0;
		openConnection ();
		conn_db = "URI=file:" + Application.persistentDataPath + "/towertroopers_db.sqlite"; 
		IDbConnection dbconn;
		dbconn =new SqliteConnection(conn_db);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();

		string sqlQuery = "SELECT unlocked from Characters WHERE name = @character";
		dbcmd.CommandText = sqlQuery;
		addParameter (dbcmd, "@character", character);
		IDataReader reader = dbcmd.ExecuteReader();

		SqliteConnection connection;
		SqliteCommand command;
		SqliteDataReader sqlReader;
		connection = new SqliteConnection (conn_db);
		connection.Open ();
		command = new SqliteCommand(sqlQuery, connection);
		addParameter (command, "@character", character);
		sqlReader = command.ExecuteReader ();

		while (sqlReader.Read()) {
			unlocked = sqlReader.GetInt32(0);
		}

		sqlReader.Close ();
		sqlReader = null;
		reader.Close ();
		command.Dispose ();
		connection.Close ();

		// clean up: close command objects
		dbcmd.Dispose();
		dbcmd = null;

		// clean up: close connection objects
		dbconn.Close();
		dbconn = null;

		return unlocked;
	}

}
