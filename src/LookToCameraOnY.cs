/*
 * Faces the main camera each frame, but keeps its own height in the target, so it turns only about
 * the vertical axis.
 */
using UnityEngine;


public class LookToCameraOnY : MonoBehaviour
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
        transform.LookAt(new Vector3(objectToLook.transform.position.x, transform.position.y, objectToLook.transform.position.z));
    }
}
