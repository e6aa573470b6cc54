/*
 * Toggles the enabled flag on six assigned store buttons together: click turns every one off and
 * unlock turns every one back on, each logging a line first.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockBtnsStore : MonoBehaviour
{
    public Button btn25, btn80, btn145, btn260, btn790, btn2300;
    // Use this for initialization
    void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void click()
    {
        // Setting enabled switches off only the Button component, so the buttons stay visible but
        // stop reacting.
        Debug.Log("Disabled");
        btn25.enabled = false;
        btn80.enabled = false;
        btn145.enabled = false;
        btn260.enabled = false;
        btn790.enabled = false;
        btn2300.enabled = false;
    }
    public void unlock()
    {
        Debug.Log("Enabled");
        btn25.enabled = true;
        btn80.enabled = true;
        btn145.enabled = true;
        btn260.enabled = true;
        btn790.enabled = true;
        btn2300.enabled = true;
    }
}
