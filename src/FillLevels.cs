/*
 * Creates an empty int-to-int dictionary when the component is constructed; Start and Update have
 * empty bodies.
 */
using System.Collections.Generic;
using UnityEngine;

public class FillLevels : MonoBehaviour
{
    Dictionary<int, int> levels = new Dictionary<int, int>();
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
