/*
 * Each frame rotates the object to face Camera.main, captured once in Start over any Inspector
 * value.
 */
using UnityEngine;


public class LookToCamera : MonoBehaviour
{
    public Transform objectToLook;
    // Start is called before the first frame update
    void Start()
    {
        objectToLook = Camera.main.transform;
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(objectToLook);
    }
}
