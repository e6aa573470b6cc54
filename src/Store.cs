/*
 * Shows six power-up labels in the store, each followed by the count that
 * SQLiteQueriesClass.getPower returns for its name. Awake saves the label texts before Start
 * appends the counts, since Unity runs Awake before Start. restartCounters rebuilds each label
 * from those saved texts, so a refresh replaces the number instead of adding another.
 */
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

    /// <summary>
    /// Label texts from before any count was appended. restartCounters depends on their being
    /// stored in Awake.
    /// </summary>
    private string freezeBase, destroyBase, swapBase, reverseBase, slowBase, comodinBase;

    void Awake()
    {
        freezeBase = Freeze.text;
        destroyBase = DestroyBlock.text;
        swapBase = Swap.text;
        reverseBase = Reverse.text;
        slowBase = SlowM.text;
        comodinBase = Comodin.text;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start appends to the current text, so it gives the right label only once: a label
        // "Freeze" with count 3 becomes "Freeze 3".
        Freeze.text = Freeze.text + " " + SQLiteQueriesClass.getPower("Freeze");
        DestroyBlock.text = DestroyBlock.text + " " + SQLiteQueriesClass.getPower("Destroy");
        Swap.text = Swap.text + " " + SQLiteQueriesClass.getPower("Swap");
        Reverse.text = Reverse.text + " " + SQLiteQueriesClass.getPower("Reverse");
        SlowM.text = SlowM.text + " " + SQLiteQueriesClass.getPower("Slow");
        Comodin.text = Comodin.text + " " + SQLiteQueriesClass.getPower("Comodin");
    }

    public void restartCounters(){
        // Rebuilt from the saved base, so after the count changes to 2 the label reads "Freeze 2",
        // not "Freeze 3 2".
        Freeze.text = freezeBase + " " + SQLiteQueriesClass.getPower("Freeze");
        DestroyBlock.text = destroyBase + " " + SQLiteQueriesClass.getPower("Destroy");
        Swap.text = swapBase + " " + SQLiteQueriesClass.getPower("Swap");
        Reverse.text = reverseBase + " " + SQLiteQueriesClass.getPower("Reverse");
        SlowM.text = slowBase + " " + SQLiteQueriesClass.getPower("Slow");
        Comodin.text = comodinBase + " " + SQLiteQueriesClass.getPower("Comodin");
    }
    void Update()
    {
        
    }
}
