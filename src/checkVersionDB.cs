/*
 * An empty behaviour whose Start and Update methods do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class checkVersionDB : MonoBehaviour
{
	void Start ()
    {
	}
	
	void Update ()
    {
	}
}
