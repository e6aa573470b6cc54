/*
 * Draws a path in the editor through this object's child transforms in hierarchy order, rebuilding
 * path_objs from the children on every gizmo draw. Consecutive points are joined by lines in
 * rayColor, and every point after the first gets a wire sphere.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathEditor: MonoBehaviour {

	Transform[] theArray;

	public Color rayColor = Color.white;
	public List<Transform> path_objs = new List<Transform> ();

	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    private void OnDrawGizmos()
    {
        Gizmos.color = this.rayColor;
        // Includes this transform and its nested active descendants; the root is dropped below.
        theArray = GetComponentsInChildren<Transform>();

        this.path_objs.Clear();

        foreach (Transform path in theArray)
        {
            if(path != this.transform) this.path_objs.Add(path);
        }

        for(int i = 0; i < this.path_objs.Count; i++)
        {
            Vector3 position = this.path_objs[i].position;     

            if(i > 0)
            {
                Vector3 previous = this.path_objs[i-1].position;
                Gizmos.DrawLine(previous, position);
                Gizmos.DrawWireSphere(position, 0.3f);
            }
        }
    }
}
