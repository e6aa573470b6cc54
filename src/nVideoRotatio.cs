/*
 * Rotates the world object about its own X axis at 6 degrees per second once clickRot is called.
 * Nothing here stops the rotation again.
 */
using UnityEngine;

public class nVideoRotatio : MonoBehaviour
{
    public bool rotationWorld = false;
    public GameObject world;

    void Start()
    {

    }

    void Update()
    {

        if (rotationWorld)
        {
            world.transform.Rotate(Time.deltaTime * 6, 0, 0);           
        }

    }
    public void clickRot()
    {
        rotationWorld = true;

    }
}
