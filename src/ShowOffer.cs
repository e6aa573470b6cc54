using UnityEngine;


public class ShowOffer : MonoBehaviour 
{

    
        // Use this for initialization
        void Start ()
	{

	}

    // Update is called once per frame
    void Update ()
	{

	}



  
}
