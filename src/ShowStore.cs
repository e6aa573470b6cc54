/*
 * Slides the store panel toward a target at 2000 units per second after storeMove sets the flag
 * that Update checks each frame.
 */
using UnityEngine;

public class ShowStore : MonoBehaviour {

    public GameObject store;
    public bool moveFlag;
    public GameObject target;

	// Use this for initialization
	void Start ()
	{
	}
    public void storeMove()
    {
        moveFlag = true;
    }

	// Update is called once per frame
	void Update () 
	{
        if (moveFlag)
        {
            float step = 2000f * Time.deltaTime;
            store.transform.localPosition = Vector3.MoveTowards(store.transform.localPosition, target.transform.localPosition, step);
            // The stop test uses x alone. If the store starts left of the target, the flag clears
            // after one frame's step.
            if (store.transform.localPosition.x <= target.transform.localPosition.x)
            {
                moveFlag = false;
            }
        }
    }
}
