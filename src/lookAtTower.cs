/*
 * Each frame turns the object toward the world's vertical axis at its own height, so it only yaws.
 * At (3,2,4) it looks at (0,2,0). disableLookAtTower stops this for good after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class lookAtTower : MonoBehaviour
{
    bool enable = true;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (enable)
            transform.LookAt(new Vector3(0, transform.position.y, 0));
    }

    public void disableLookAtTower(float time)
    {
        StartCoroutine(disableLookAtTowerCoroutine(time));

    }

    IEnumerator disableLookAtTowerCoroutine(float time)
    {
        yield return new WaitForSeconds(time);

        enable = false;
    }
}
