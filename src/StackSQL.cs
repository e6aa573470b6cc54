/*
 * Reads and updates the WindowStack table of a SQLite file that sets the order, availability,
 * level and time requirements of menu windows. Every public method is static, so callers need no
 * instance. Every query method first runs openConnection, which copies the bundled database from
 * StreamingAssets to persistentDataPath only when no copy exists there. It then rebuilds the
 * shared conn_db string, opens its own connections, executes its SQL and closes them before it
 * returns. Rows come back as flat string lists or tag-keyed dictionaries. getNextWin walks a
 * cursor kept in the PlayerPrefs keys PrioridadWin and SubPrioridadWin, so its result depends on
 * earlier calls and persists between sessions.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;
using System.Data;
using UnityEngine.UI;

//Clase para la consulta de ventanas de la BD
public class StackSQL : MonoBehaviour
{
    /// <summary>
    /// Connection string shared by every method. Each query rebuilds it from persistentDataPath
    /// before opening, so no earlier value carries over.
    /// </summary>
    static string conn_db=null;
    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //metodo para ignorar el potencial que se reinicie la bd
    public static void rewriteBD()
    {
        // The source is the copy shipped in StreamingAssets. The destination is the writable copy
        // under persistentDataPath that every query opens.
        string filepath = Path.Combine(Application.streamingAssetsPath, "stackwin.sqlite");

        // Runs only when a persistent copy already exists, and replaces it with the shipped file,
        // discarding rows changed by NoAvailable, YesAvailable or QuitLvlReq. With no copy yet it
        // does nothing, and the next openConnection creates one.
        if (File.Exists(Application.persistentDataPath + "/stackwin.sqlite"))
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                WWW loadDB = new WWW(filepath);
                // Busy-waits on the calling thread until the download finishes, so the file is
                // written only after all bytes have arrived.
                while (!loadDB.isDone) {; }

                File.WriteAllBytes(Application.persistentDataPath + "/stackwin.sqlite", loadDB.bytes);
            }
            else
            {
                // On other platforms the file is copied directly, and true lets it replace the
                // existing copy.
                File.Copy(filepath, Application.persistentDataPath + "/stackwin.sqlite", true);
            }
        }
    }

    //metodo base que copia la bd al almacenamiento persistente si aun no existe
    private static void openConnection()
    {
        string filepath = Path.Combine(Application.streamingAssetsPath, "stackwin.sqlite");

        // The copy happens only once. When the persistent file exists nothing runs, so values
        // written by the UPDATE methods survive later calls. Despite the name, no connection is
        // opened here.
        if (!File.Exists(Application.persistentDataPath + "/stackwin.sqlite"))
        {
            if (Application.platform == RuntimePlatform.Android)
            {

                WWW loadDB = new WWW(filepath);
                // Same blocking wait as in rewriteBD, so on Android the first query stalls until
                // the whole file has been read.
                while (!loadDB.isDone) {; }

                File.WriteAllBytes(Application.persistentDataPath + "/stackwin.sqlite", loadDB.bytes);
            }
            else
            {
                File.Copy(filepath, Application.persistentDataPath + "/stackwin.sqlite", true);
            }
        }
    }

    //agrega el tag como parametro del comando
    private static void addTagParam(IDbCommand cmd, string tag)
    {
        // Binds the tag as the @tag parameter, so the tag is passed as a value rather than as part
        // of the SQL text. Every command whose text contains @tag needs this call before it
        // executes.
        IDbDataParameter param = cmd.CreateParameter();
        param.ParameterName = "@tag";
        // A null tag is bound as an empty string, so the query still runs and matches only rows
        // whose TAG is empty.
        param.Value = tag ?? "";
        cmd.Parameters.Add(param);
    }

    //metodo para obtener especificamente el estado actual de la ventana
    public static List<string>getValues(string windowTag)
    {   
        // Filled with 8 strings per matching row, in column order: TAG, PRIORIDAD, ONCE,
        // SUPRIORIDAD, AVAILABLE, TIME, LEVELS, REQUISITE. Integer columns are turned into text.
        // Two rows with the same tag give 16 entries.
        List<string> lstValues = new List<string>();
        openConnection ();

		// Mono's SQLite provider takes the database as a URI=file: string pointing at the
		// persistent copy made by openConnection.
		conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
		IDbConnection dbconn;
		dbconn = new SqliteConnection(conn_db);
		dbconn.Open();


		IDbCommand dbcmd;
        IDataReader reader;

        string sqlQuery = "SELECT * FROM WindowStack WHERE TAG = @tag";

        if (sqlQuery != null)
        {
            dbcmd = dbconn.CreateCommand();
            dbcmd.CommandText = sqlQuery;
            addTagParam(dbcmd, windowTag);
            reader = dbcmd.ExecuteReader();

            // The same query runs a second time on a separate connection. Only myreader's rows are
            // copied, while reader from dbconn is just closed afterwards.
            SqliteConnection mycon = new SqliteConnection (conn_db);
            mycon.Open ();
            SqliteCommand mycom = new SqliteCommand (sqlQuery, mycon);
            addTagParam(mycom, windowTag);
            SqliteDataReader myreader = mycom.ExecuteReader ();
            // The column-0 null check is made before Read. The loop then copies each row, reading
            // columns 5 and 6 as strings and the rest as integers.
            if (!myreader.IsDBNull (0)) {
                while (myreader.Read ()) {
                    lstValues.Add (myreader.GetString(0)); //TAG
                    lstValues.Add ("" + myreader.GetInt32(1)); //PRIORIDAD
                    lstValues.Add ("" + myreader.GetInt32(2)); //ONCE
                    lstValues.Add ("" + myreader.GetInt32(3)); //SUPRIORIDAD
                    lstValues.Add ("" + myreader.GetInt32(4)); //AVAILABLE
                    lstValues.Add (myreader.GetString(5)); //TIME
                    lstValues.Add (myreader.GetString(6)); //LEVELS
                    lstValues.Add("" + myreader.GetInt32(7));          //REQUISITE
                }
             }
                // Both readers are closed before their connections, and each of the two
                // connections is closed on its own.
                myreader.Close();
                myreader = null;
                reader.Close();
                mycon.Close();
                    // Free up any resources
                dbcmd.Dispose();
                dbcmd = null;
                dbconn.Close();
                dbconn = null;
        }

            return lstValues;
        }

    //metodo que solo es llamado en la carga inicial para obtener la ventana inicial
    public static List<string> getNextWin()
    {
        // prioridad later receives the table's highest priority. prioridad2 and Subprioridad hold
        // the saved cursor and stay 0 when the PlayerPrefs keys are missing.
        int prioridad = 0;
        int prioridad2 = 0;
        int Subprioridad = 0;

          if (PlayerPrefs.HasKey("PrioridadWin"))
            {
                prioridad2 = PlayerPrefs.GetInt("PrioridadWin");
            }
          if (PlayerPrefs.HasKey("SubPrioridadWin"))
            {
                Subprioridad = PlayerPrefs.GetInt("SubPrioridadWin");
            }

          // Priority 0 is treated as unset and mapped to 1, so a fresh or reset cursor starts at
          // priority 1.
          if(prioridad2 == 0)
          {
              prioridad2 = 1;
          }
          

        List<string>  lstValues = new List<string>();

            openConnection ();

			conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
			IDbConnection dbconn;
			dbconn = new SqliteConnection(conn_db);
			dbconn.Open();


			IDbCommand dbcmd;
            IDataReader reader;
            
          
            // Looks one step past the saved subpriority. With PrioridadWin 1 and SubPrioridadWin
            // 2, the query asks for Prioridad = 1 AND Subprioridad = 3. Both values are ints,
            // concatenated straight into the SQL.
            string sqlQuery = "SELECT * FROM WindowStack WHERE Prioridad = " + prioridad2 + " AND Subprioridad = "+ (Subprioridad+1);

            if (sqlQuery != null)
            {
                dbcmd = dbconn.CreateCommand();
                dbcmd.CommandText = sqlQuery;
                reader = dbcmd.ExecuteReader();

                SqliteConnection mycon = new SqliteConnection (conn_db);
                mycon.Open ();
                SqliteCommand mycom = new SqliteCommand (sqlQuery, mycon);
                SqliteDataReader myreader = mycom.ExecuteReader ();
				if (!myreader.IsDBNull (0)) {
					while (myreader.Read ()) {
                        // A row whose REQUISITE is 1 is returned. Its 8 fields are added and the
                        // cursor is saved at this row, so the next call looks at the following
                        // subpriority.
                        if(myreader.GetInt32(7) == 1){ // REQUISITE
                            CharClass tmp = new CharClass(); 
                            lstValues.Add (myreader.GetString(0)); //TAG
                            lstValues.Add ("" + myreader.GetInt32(1)); //PRIORIDAD
                            lstValues.Add ("" + myreader.GetInt32(2)); //ONCE
                            lstValues.Add ("" + myreader.GetInt32(3)); //SUPRIORIDAD
                            lstValues.Add ("" + myreader.GetInt32(4)); //AVAILABLE
                            lstValues.Add (myreader.GetString(5)); //TIME
                            lstValues.Add (myreader.GetString(6)); //LEVELS
                            lstValues.Add("" + myreader.GetInt32(7));          //REQUISITE
                            PlayerPrefs.SetInt("PrioridadWin",prioridad2);
                            PlayerPrefs.SetInt("SubPrioridadWin",Subprioridad+1);
                            // break stops after the first qualifying row, leaving any further rows
                            // at the same position unread.
                            break;
						}else{
                              // A row with any other REQUISITE is skipped. The cursor is moved
                              // onto it and getNextWin recurses, which queries the next
                              // subpriority and replaces lstValues with whatever that call finds.
                              // The recursive call opens its own connections while this call's
                              // readers are still open, and the loop then continues with any
                              // further rows at the same position.
                              PlayerPrefs.SetInt("PrioridadWin",prioridad2);
                              PlayerPrefs.SetInt("SubPrioridadWin",Subprioridad+1);
                              lstValues = getNextWin();
                        }			       
					}
            	    myreader.Close();
            	    myreader = null;
                    reader.Close();
                    mycon.Close();
                    // Free up any resources
                    dbcmd.Dispose();
                    dbcmd = null;
                    dbconn.Close();
                    dbconn = null;
                 } else {
                  // This branch runs when IsDBNull(0) reports true. The readers, command and
                  // connections are closed first, without the null assignments, before the search
                  // moves on.
                  myreader.Close();
                  reader.Close();
                  mycon.Close();
                  dbcmd.Dispose();
                  dbconn.Close();
                  // getMaxPrioridad opens its own connection and returns the largest Prioridad, or
                  // 0 when the table gives none.
                  prioridad = getMaxPrioridad();
                   
                  // If a higher priority level exists, the cursor moves to its start, and the
                  // search recurses. Subpriority 0 makes the next query ask for subpriority 1. For
                  // example, at priority 2 with a maximum of 3, the search continues at priority
                  // 3.
                  if(prioridad2+1 <= prioridad){
                      
                       PlayerPrefs.SetInt("PrioridadWin",prioridad2+1);
                       PlayerPrefs.SetInt("SubPrioridadWin",0);
                       lstValues = getNextWin();
                       
                   }else{
                       // Past the last priority, all three keys are reset to 0 and an empty list
                       // is returned. The next call starts again at priority 1 because of the
                       // 0-to-1 mapping.
                       PlayerPrefs.SetInt("PrioridadWin",0);
                       PlayerPrefs.SetInt("SubPrioridadWin",0);
                       PlayerPrefs.SetInt("OldPrioridadWin",0);
                   }
                   
                  

                 }
            }

            return lstValues;
        }
 
 //metodo exclusivo para el juego que entrga el siguiente menu
 public static List<string> getWindowInfo()
 {
        int prioridad = 0;
        int prioridad2 = 0;
        int Subprioridad = 0;

         if (PlayerPrefs.HasKey("PrioridadWin"))
            {
                prioridad2 = PlayerPrefs.GetInt("PrioridadWin");
            }
         if (PlayerPrefs.HasKey("SubPrioridadWin"))
            {
                Subprioridad = PlayerPrefs.GetInt("SubPrioridadWin");
            }

         if(prioridad2 == 0)
         {
             prioridad2 = 1;
         }
          

        List<string>  lstValues = new List<string>();

            openConnection ();

			conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
			IDbConnection dbconn;
			dbconn = new SqliteConnection(conn_db);
			dbconn.Open();


			IDbCommand dbcmd;
            IDataReader reader;
            
          
            // Picks the single available row with the lowest PRIORIDAD and, among equal
            // priorities, the lowest Subprioridad. The result is at most one 8-string record in
            // the same column order as getValues.
            string sqlQuery = "SELECT * From WindowStack WHERE Available =1" +
            " ORDER BY PRIORIDAD asc, Subprioridad asc limit 1";


                dbcmd = dbconn.CreateCommand();
                dbcmd.CommandText = sqlQuery;
                reader = dbcmd.ExecuteReader();

                SqliteConnection mycon = new SqliteConnection (conn_db);
                mycon.Open ();
                SqliteCommand mycom = new SqliteCommand (sqlQuery, mycon);

                SqliteDataReader myreader = mycom.ExecuteReader ();
                CharClass tmp = new CharClass();
				if (!myreader.IsDBNull (0)) {
					while (myreader.Read ()) {
                        // With limit 1 this loop runs at most once, so lstValues holds 0 or 8
                        // entries.
                        lstValues.Add(myreader.GetString(0)); //TAG
                        lstValues.Add("" + myreader.GetInt32(1)); //PRIORIDAD
                        lstValues.Add("" + myreader.GetInt32(2)); //ONCE
                        lstValues.Add("" + myreader.GetInt32(3)); //SUPRIORIDAD
                        lstValues.Add("" + myreader.GetInt32(4)); //AVAILABLE
                        lstValues.Add(myreader.GetString(5)); //TIME
                        lstValues.Add(myreader.GetString(6)); //LEVELS
                        lstValues.Add("" + myreader.GetInt32(7));          //REQUISITE
                    }
                 }
                myreader.Close();
                myreader = null;
                reader.Close();
                mycon.Close();

                // Free up any resources
                dbcmd.Dispose();
                dbcmd = null;
                dbconn.Close();
                dbconn = null;
            

            return lstValues;
        }

//cambia estado de available a 0 usada cuando el jugador compra un menu 
public static void NoAvailable(string windowTag){
         int prioridad = 0;
         int prioridad2 = 0;
         List<string>  lstValues = new List<string>();

         openConnection ();

        conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
        IDbConnection dbconn;
        dbconn = new SqliteConnection(conn_db);
        dbconn.Open();



		IDbCommand dbcmd;
         IDataReader reader;
        
      
         // Sets Available to 0 for every row with this tag, which removes those rows from
         // getWindowInfo's selection. A tag with no row changes nothing.
         string sqlQuery = "UPDATE WindowStack SET Available=0 WHERE TAG = @tag";

             dbcmd = dbconn.CreateCommand();
             dbcmd.CommandText = sqlQuery;
             addTagParam(dbcmd, windowTag);
             // ExecuteReader runs the UPDATE, and the same statement runs again on mycon with the
             // same parameter. Both set the same value, so the second run leaves the row as the
             // first one left it.
             reader = dbcmd.ExecuteReader();

            SqliteConnection mycon = new SqliteConnection (conn_db);
            mycon.Open ();
            SqliteCommand mycom = new SqliteCommand (sqlQuery, mycon);
            addTagParam(mycom, windowTag);

            SqliteDataReader myreader = mycom.ExecuteReader ();
		myreader.Close ();
		myreader = null;
         reader.Close();
         mycon.Close();


         // Free up any resources
         dbcmd.Dispose();
         dbcmd = null;
         dbconn.Close();
         dbconn = null;
     }

//metodo para que se censure la ventana una vez que se llega al nivel al que lo despierta
public static void QuitLvlReq(string windowTag){
         int prioridad = 0;
         int prioridad2 = 0;
         List<string>  lstValues = new List<string>();

         openConnection ();

         conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
         IDbConnection dbconn;
         dbconn = new SqliteConnection(conn_db);
         dbconn.Open();


         IDbCommand dbcmd;
         IDataReader reader;
        
      
         // Sets Lvl to 0 for the tag. This drops the tag from newCheckLvls and, unless its Time is
         // non-zero, from getTagsWithLvlAndDates.
         string sqlQuery = "UPDATE WindowStack SET Lvl=0 WHERE TAG = @tag";
			
         dbcmd = dbconn.CreateCommand();
         dbcmd.CommandText = sqlQuery;
         addTagParam(dbcmd, windowTag);

         // As in NoAvailable, the UPDATE runs once here and once more on mycon, writing the same
         // value both times.
         reader = dbcmd.ExecuteReader();

             SqliteConnection mycon = new SqliteConnection (conn_db);
             mycon.Open ();
             SqliteCommand mycom = new SqliteCommand (sqlQuery, mycon);
             addTagParam(mycom, windowTag);

             SqliteDataReader myreader = mycom.ExecuteReader ();
		myreader.Close ();
		myreader = null;
         reader.Close();
         mycon.Close();


         // Free up any resources
         dbcmd.Dispose();
         dbcmd = null;
         dbconn.Close();
         dbconn = null;

     }

// Cambio de estado para availabilidad del menu
public static void YesAvailable(string windowTag){
         int prioridad = 0;
         int prioridad2 = 0;
         List<string>  lstValues = new List<string>();

         openConnection ();

         conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
         IDbConnection dbconn;
         dbconn = new SqliteConnection(conn_db);
         dbconn.Open();


         IDbCommand dbcmd;
         IDataReader reader;
        
      
         // Reverse of NoAvailable: Available 1 makes the tag's rows eligible again for
         // getWindowInfo.
         string sqlQuery = "UPDATE WindowStack SET Available=1 WHERE TAG = @tag";

             dbcmd = dbconn.CreateCommand();
             dbcmd.CommandText = sqlQuery;
             addTagParam(dbcmd, windowTag);
             reader = dbcmd.ExecuteReader();

            SqliteConnection mycon = new SqliteConnection (conn_db);
            mycon.Open ();
            SqliteCommand mycom = new SqliteCommand (sqlQuery, mycon);
            addTagParam(mycom, windowTag);

            SqliteDataReader myreader = mycom.ExecuteReader ();
		myreader.Close ();
		myreader = null;
         reader.Close();
         mycon.Close();


         // Free up any resources
         dbcmd.Dispose();
         dbcmd = null;
         dbconn.Close();
         dbconn = null;

     }

//obtiene la prioridad maxima de la bd
public static int getMaxPrioridad(){

    int prioridad = 0;
    openConnection ();

	conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
	IDbConnection dbconn;
	dbconn = new SqliteConnection(conn_db);
	dbconn.Open();


	IDbCommand dbcmd;
        IDataReader reader;
        
         // MAX returns exactly one row. On an empty table its value is NULL, and the inner
         // IsDBNull check then leaves prioridad at 0.
         string sqlQuery = "SELECT MAX(Prioridad) FROM WindowStack ";

             // Unlike most methods here, this one uses a single connection and reads from reader
             // directly.
             dbcmd = dbconn.CreateCommand();
             dbcmd.CommandText = sqlQuery;
             reader = dbcmd.ExecuteReader();


         if(!reader.IsDBNull(0))
         {
             while (reader.Read())
             {
                 if(!reader.IsDBNull(0))
                 {
                      prioridad = reader.GetInt32(0);
                 }
             }
         }


         	// Close the reader
         reader.Close();
         reader = null;
         // Free up any resources
         dbcmd.Dispose();
         dbcmd = null;
         dbconn.Close();
         dbconn = null;
        return prioridad;

    }

public static int getOnce(string nameTag){
     int once = 0;
    openConnection ();

    conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
    IDbConnection dbconn;
    dbconn = new SqliteConnection(conn_db);
    dbconn.Open();


    IDbCommand dbcmd;
    IDataReader reader;
        
    // Returns the tag's ONCE value. With several matching rows the loop keeps the last one read,
    // and with none, or a NULL value, the result stays 0.
    string sqlQuery = "SELECT ONCE FROM WindowStack WHERE TAG = @tag";

        dbcmd = dbconn.CreateCommand();
        dbcmd.CommandText = sqlQuery;
        addTagParam(dbcmd, nameTag);
        reader = dbcmd.ExecuteReader();


        if(!reader.IsDBNull(0))
        {
            while (reader.Read())
            {
                if(!reader.IsDBNull(0))
                {
                    once = reader.GetInt32(0);
                }
            }
        }


        // Close the reader
    reader.Close();
    reader = null;
         // Free up any resources
    dbcmd.Dispose();
    dbcmd = null;
    dbconn.Close();
    dbconn = null;
    return once;
}

// devuelve la prioridad de un menu especifico
public static int getPrioridad(string nameTag){

    int prio = 0;
    openConnection ();

	conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
	IDbConnection dbconn;
	dbconn = new SqliteConnection(conn_db);
	dbconn.Open();

	IDbCommand dbcmd;
        IDataReader reader;
        
      
        // Same pattern as getOnce, but for PRIORIDAD. The value 0 is also the not-found result, so
        // it cannot be told apart from a stored 0.
        string sqlQuery = "SELECT PRIORIDAD FROM WindowStack WHERE TAG = @tag";

            dbcmd = dbconn.CreateCommand();
            dbcmd.CommandText = sqlQuery;
            addTagParam(dbcmd, nameTag);
            reader = dbcmd.ExecuteReader();


        if(!reader.IsDBNull(0))
        {
             while (reader.Read())
             {
                if(!reader.IsDBNull(0))
                {
                     prio = reader.GetInt32(0);
                }
             }
        }


         	// Close the reader
         reader.Close();
         reader = null;
         // Free up any resources
         dbcmd.Dispose();
         dbcmd = null;
         dbconn.Close();
         dbconn = null;
        return prio;

    }

// confirma la existencia de un registro en la bd puede o no existir
public static int confirmNext(int prio,int subprio){


    int exist=0;
    int req=0;
    openConnection ();

	conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
	IDbConnection dbconn;
	dbconn = new SqliteConnection(conn_db);
	dbconn.Open();

	IDbCommand dbcmd;
        IDataReader reader;
        
      
        // Checks the position one past subprio, as getNextWin does. For example, confirmNext(2, 0)
        // looks for Prioridad = 2 AND Subprioridad = 1.
        string sqlQuery = "SELECT * FROM WindowStack WHERE Prioridad = " + prio + " AND Subprioridad = "+ (subprio+1);

            dbcmd = dbconn.CreateCommand();
            dbcmd.CommandText = sqlQuery;
            reader = dbcmd.ExecuteReader();



       if(!reader.IsDBNull(0))
        {
             while (reader.Read())
             {
                if(!reader.IsDBNull(0))
                {
                     req = reader.GetInt32(2);
                }
                    // exist becomes 1 as soon as any row is read, whatever its values. The result
                    // is 1 for one or more matches and 0 otherwise.
                    exist = 1;
             }
        }else{
            exist = 0;
        }


         	// Close the reader
         reader.Close();
         reader = null;
         // Free up any resources
         dbcmd.Dispose();
         dbcmd = null;
         dbconn.Close();
         dbconn = null;
        return exist;
    }

//consigue el tiempo de las ventanas y lo devuelve 
//metodo para evitar bugs que comprueba el tiempo del menu
public static List<string> checkDate(int prio,int subprio){


    List<string>  dates = new List<string>();
    openConnection ();

	conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
	IDbConnection dbconn;
	dbconn = new SqliteConnection(conn_db);
	dbconn.Open();

	IDbCommand dbcmd;
        IDataReader reader;
        
      
        // Unlike confirmNext, subprio is used as given, with no +1, so callers pass the exact
        // position they want.
        string sqlQuery = "SELECT Tag,Time FROM WindowStack WHERE Prioridad = " + prio + " AND Subprioridad = "+ (subprio);
        if (sqlQuery != null)
        {
            dbcmd = dbconn.CreateCommand();
            dbcmd.CommandText = sqlQuery;
            reader = dbcmd.ExecuteReader();

             SqliteConnection mycon = new SqliteConnection (conn_db);
             mycon.Open ();
             SqliteCommand mycom = new SqliteCommand (sqlQuery, mycon);
             SqliteDataReader myreader = mycom.ExecuteReader ();



        if(!myreader.IsDBNull(0))
        {
             while (myreader.Read())
             {
                // Entries alternate tag and time: the tag of row n is at index 2n and its time at
                // 2n+1.
                dates.Add(myreader.GetString(0)); //TAG
                dates.Add(myreader.GetString(1)); //FechaTIEMPO
             }
        }

            myreader.Close();
            myreader = null;
            reader.Close();
            mycon.Close();
         // Free up any resources
         dbcmd.Dispose();
         dbcmd = null;
         dbconn.Close();
         dbconn = null;

        }

        return dates;
    }

//devuelve los niveles de la bd en los mismos arreglos de checkdates
public static List<string> checkLvls(int prio,int subprio){


    List<string>  dates = new List<string>();
    openConnection ();

	conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
	IDbConnection dbconn;
	dbconn = new SqliteConnection(conn_db);
	dbconn.Open();

	IDbCommand dbcmd;
        IDataReader reader;
        
      
        // subprio is used as given, with no +1, as in checkDate, and only Tag and Lvl are
        // selected.
        string sqlQuery = "SELECT Tag,Lvl FROM WindowStack WHERE Prioridad = " + prio + " AND Subprioridad = "+ (subprio);
        if (sqlQuery != null)
        {
            dbcmd = dbconn.CreateCommand();
            dbcmd.CommandText = sqlQuery;
            reader = dbcmd.ExecuteReader();

             SqliteConnection mycon = new SqliteConnection (conn_db);
             mycon.Open ();
             SqliteCommand mycom = new SqliteCommand (sqlQuery, mycon);
             SqliteDataReader myreader = mycom.ExecuteReader ();



        if(!myreader.IsDBNull(0))
        {
             while (myreader.Read())
             {
                // Lvl is read with GetString, so the level arrives as text at the odd index after
                // its tag.
                dates.Add(myreader.GetString(0)); //TAG
                dates.Add(myreader.GetString(1)); //NIVEL
             }
        }

            myreader.Close();
            myreader = null;
            reader.Close();
            mycon.Close();
         // Free up any resources
         dbcmd.Dispose();
         dbcmd = null;
         dbconn.Close();
         dbconn = null;

        }


        return dates;
    }

//metodo auxiliar para conseguir solamente las ventanas que tienen nivel
//E.G.
// Tower_Tips 1
// Loro_Tips 20
//Menu_Colores 90
//regresa lo anterior en un dicc
public static Dictionary<string,string> newCheckLvls(){

    Dictionary<string,string> dates = new Dictionary<string,string>();
    openConnection ();

	conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
	IDbConnection dbconn;
	dbconn = new SqliteConnection(conn_db);
	dbconn.Open();

	IDbCommand dbcmd;
        IDataReader reader;
        
      
        // Rows with Lvl equal to 0 are left out, so a tag cleared by QuitLvlReq no longer appears.
        string sqlQuery = "SELECT Tag,Lvl FROM WindowStack WHERE Lvl!=0";
        if (sqlQuery != null)
        {
            dbcmd = dbconn.CreateCommand();
            dbcmd.CommandText = sqlQuery;
            reader = dbcmd.ExecuteReader();

             SqliteConnection mycon = new SqliteConnection (conn_db);
             mycon.Open ();
             SqliteCommand mycom = new SqliteCommand (sqlQuery, mycon);
             SqliteDataReader myreader = mycom.ExecuteReader ();



        if(!myreader.IsDBNull(0))
        {
             while (myreader.Read())
             {
                // Dictionary.Add throws ArgumentException when two selected rows share a tag, so
                // tags must be unique among rows with a non-zero Lvl.
                dates.Add(myreader.GetString(0), myreader.GetString(1)); 
             }
        }

            myreader.Close();
            myreader = null;
            reader.Close();
            mycon.Close();
         // Free up any resources
         dbcmd.Dispose();
         dbcmd = null;
         dbconn.Close();
         dbconn = null;

        }


        return dates;
    }


// este metodo se comporta exactamente igual que en el auxiliar 
public static Dictionary<string,string> newCheckDates(){

    Dictionary<string,string> dates = new Dictionary<string,string>();
    openConnection ();

	conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
	IDbConnection dbconn;
	dbconn = new SqliteConnection(conn_db);
	dbconn.Open();

	IDbCommand dbcmd;
        IDataReader reader;
        
      
        // Only rows whose Time is non-zero are returned, keyed by tag, with the time text as the
        // value.
        string sqlQuery = "SELECT Tag,Time FROM WindowStack WHERE Time!=0";
        if (sqlQuery != null)
        {
            dbcmd = dbconn.CreateCommand();
            dbcmd.CommandText = sqlQuery;
            reader = dbcmd.ExecuteReader();

             SqliteConnection mycon = new SqliteConnection (conn_db);
             mycon.Open ();
             SqliteCommand mycom = new SqliteCommand (sqlQuery, mycon);
             SqliteDataReader myreader = mycom.ExecuteReader ();



        if(!myreader.IsDBNull(0))
        {
             while (myreader.Read())
             {
                // Same duplicate-key rule as newCheckLvls: a repeated tag makes Add throw.
                dates.Add(myreader.GetString(0), myreader.GetString(1)); //TAG
             }
        }

            myreader.Close();
            myreader = null;
            reader.Close();
            mycon.Close();
         // Free up any resources
         dbcmd.Dispose();
         dbcmd = null;
         dbconn.Close();
         dbconn = null;

        }


        return dates;
    }
 
// obtiene el texto de la bd que alberga los niveles neecsarios para desbloquear el siguiente menu
 //usado en : Loteria_P2
 public static string getLevels(string tagName){

    string levels = "";
    openConnection ();

	conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
	IDbConnection dbconn;
	dbconn = new SqliteConnection(conn_db);
	dbconn.Open();

	IDbCommand dbcmd;
        IDataReader reader;
        
      
        // Returns the tag's Lvl as text. The loop keeps the last matching row, and if no row is
        // read the result stays the empty string.
        string sqlQuery = "SELECT Lvl FROM WindowStack WHERE Tag=@tag";
        if (sqlQuery != null)
        {
            dbcmd = dbconn.CreateCommand();
            dbcmd.CommandText = sqlQuery;
            addTagParam(dbcmd, tagName);
            reader = dbcmd.ExecuteReader();

             SqliteConnection mycon = new SqliteConnection (conn_db);
             mycon.Open ();
             SqliteCommand mycom = new SqliteCommand (sqlQuery, mycon);
             addTagParam(mycom, tagName);
             SqliteDataReader myreader = mycom.ExecuteReader ();



        if(!myreader.IsDBNull(0))
        {
             while (myreader.Read())
             {
                // GetString requires the Lvl value to be readable as a string for this tag.
                levels = myreader.GetString(0);
             }
        }

            myreader.Close();
            myreader = null;
            reader.Close();
            mycon.Close();
         // Free up any resources
         dbcmd.Dispose();
         dbcmd = null;
         dbconn.Close();
         dbconn = null;

        }

        return levels;
    }

//metodo que regresa el tiempo en el cual debe desbloquearse un menu
// usado tambien en 'Loteria_P2'

    public static string getDates(string tagName){

    string Dates = "";
    openConnection ();

	conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
	IDbConnection dbconn;
	dbconn = new SqliteConnection(conn_db);
	dbconn.Open();

	IDbCommand dbcmd;
        IDataReader reader;
        
      
        // Same lookup as getLevels, but for Time. The last matching row wins, and the result is
        // empty when nothing is read.
        string sqlQuery = "SELECT Time FROM WindowStack WHERE Tag=@tag";
        if (sqlQuery != null)
        {
            dbcmd = dbconn.CreateCommand();
            dbcmd.CommandText = sqlQuery;
            addTagParam(dbcmd, tagName);
            reader = dbcmd.ExecuteReader();

             SqliteConnection mycon = new SqliteConnection (conn_db);
             mycon.Open ();
             SqliteCommand mycom = new SqliteCommand (sqlQuery, mycon);
             addTagParam(mycom, tagName);
             SqliteDataReader myreader = mycom.ExecuteReader ();

        if(!myreader.IsDBNull(0))
        {
             while (myreader.Read())
             {
                Dates = myreader.GetString(0);
             }
        }

            myreader.Close();
            myreader = null;
            reader.Close();
            mycon.Close();
         // Free up any resources
         dbcmd.Dispose();
         dbcmd = null;
         dbconn.Close();
         dbconn = null;

        }

        return Dates;
    }

//metodo auxiliar que retorna de la bd los menues que tienen un nivel > 0 o un tiempo > 0
public static List<string> getTagsWithLvlAndDates(){
     List<string>  dates = new List<string>();
    openConnection ();

	conn_db = "URI=file:" + Application.persistentDataPath + "/stackwin.sqlite";
	IDbConnection dbconn;
	dbconn = new SqliteConnection(conn_db);
	dbconn.Open();

	IDbCommand dbcmd;
        IDataReader reader;
        
      
        // A row appears once even when both Lvl and Time are non-zero, because the OR matches it
        // once. A tag stored in two rows appears twice.
        string sqlQuery = "SELECT Tag From WindowStack WHERE Lvl != 0 OR Time != 0";
        if (sqlQuery != null)
        {
            dbcmd = dbconn.CreateCommand();
            dbcmd.CommandText = sqlQuery;
            reader = dbcmd.ExecuteReader();

             SqliteConnection mycon = new SqliteConnection (conn_db);
             mycon.Open ();
             SqliteCommand mycom = new SqliteCommand (sqlQuery, mycon);
             SqliteDataReader myreader = mycom.ExecuteReader ();



        if(!myreader.IsDBNull(0))
        {
             while (myreader.Read())
             {
                // Only the tag is collected. Callers look up its level or time separately with
                // getLevels or getDates.
                dates.Add(myreader.GetString(0)); //TAG
             }
        }

            myreader.Close();
            myreader = null;
            reader.Close();
            mycon.Close();
         // Free up any resources
         dbcmd.Dispose();
         dbcmd = null;
         dbconn.Close();
         dbconn = null;

        }

        return dates;
    }

}
