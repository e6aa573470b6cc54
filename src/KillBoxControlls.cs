/*
 * Kills any object tagged "Npc" that collides with this one by calling its NPC.killNpc.
 */
using UnityEngine;

public class KillBoxControlls : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	void OnCollisionEnter(Collision coll){
        if (coll.gameObject.tag == "Npc")
        {
            coll.gameObject.GetComponent<NPC>().killNpc();
        }
    }
}
