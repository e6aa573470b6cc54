/*
 * Slides the leaderboard panel toward the target's local position at 2000 units per second,
 * starting once move is called.
 */
using UnityEngine;

public class ShowLeaderBoard : MonoBehaviour {

    public GameObject tablero;
    private bool moveFlag;
    public GameObject target;

	// Use this for initialization
	void Start ()
	{
		
	}

    public void move()
    {
        moveFlag = true;
    }
	// Update is called once per frame
	void Update () 
	{
        if (moveFlag)
        {
            float step = 2000f * Time.deltaTime;
            tablero.transform.localPosition = Vector3.MoveTowards(tablero.transform.localPosition, target.transform.localPosition, step);
            // Only x is tested, so the slide assumes leftward motion. A panel that starts left of
            // the target stops after its first step.
            if (tablero.transform.localPosition.x <= target.transform.localPosition.x)
            {
                moveFlag = false;
            }
        }
    }
}
