/*
 * Holds a reference to a levels object; Start and Update are empty.
 */
using UnityEngine;

public class NumbersScript : MonoBehaviour {

    public GameObject levels;

	void Start () {

    }

    void Update () {

    }
}
