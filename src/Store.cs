using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    public Text Freeze;
    public Text DestroyBlock;
    public Text Swap;
    public Text Comodin;
    public Text Reverse;
    public Text SlowM;

    // Start is called before the first frame update
    void Start()
    {
        Freeze.text = Freeze.text + " " + SQLiteQueriesClass.getPower("Freeze");
        DestroyBlock.text = DestroyBlock.text + " " + SQLiteQueriesClass.getPower("Destroy");
        Swap.text = Swap.text + " " + SQLiteQueriesClass.getPower("Swap");
        Reverse.text = Reverse.text + " " + SQLiteQueriesClass.getPower("Reverse");
        SlowM.text = SlowM.text + " " + SQLiteQueriesClass.getPower("Slow");
        Comodin.text = Comodin.text + " " + SQLiteQueriesClass.getPower("Comodin");
    }

    public void restartCounters(){
        Freeze.text = Freeze.text + " " + SQLiteQueriesClass.getPower("Freeze");
        DestroyBlock.text = DestroyBlock.text + " " + SQLiteQueriesClass.getPower("Destroy");
        Swap.text = Swap.text + " " + SQLiteQueriesClass.getPower("Swap");
        Reverse.text = Reverse.text + " " + SQLiteQueriesClass.getPower("Reverse");
        SlowM.text = SlowM.text + " " + SQLiteQueriesClass.getPower("Slow");
        Comodin.text = Comodin.text + " " + SQLiteQueriesClass.getPower("Comodin");
    }
    void Update()
    {
        
    }
}
