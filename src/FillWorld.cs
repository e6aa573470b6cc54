/*
 * Start and Update have empty bodies, so the component does nothing at runtime.
 */
using UnityEngine;

public class FillWorld : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
