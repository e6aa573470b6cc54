using UnityEngine;
using UnityEngine.UI;

public class VersionDB : MonoBehaviour
{

    
    public Text version;

    public VersionDB() {}
    void Start()
    {
        if ( PlayerPrefs.GetInt("firsttimeingame")==1 || PlayerPrefs.GetInt("firsttimeingame")==0){
            SQLiteQueriesClass.DeleteBD();
            PlayerPrefs.SetInt("firsttimeingame",2);
        }
        
        //Aquí me va a servir para saber en qué versión de la aplicación estoy
        if ( SQLiteQueriesClass.getVersion()==string.Empty ){
            SQLiteQueriesClass.insertaVersion(version.text);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
