/*
 * On start, sets the object's local y from the saved posMap value, or copies posMap's local
 * position when that value is 0 or missing.
 */
using UnityEngine;


public class MapPosition : MonoBehaviour
{
    public GameObject posMap;

    void Start()
    {
        if (PlayerPrefs.GetFloat("posMap") == 0)
        {
            transform.localPosition = posMap.transform.localPosition;
        }
        else
        {
            transform.localPosition = new Vector2(transform.localPosition.x, PlayerPrefs.GetFloat("posMap"));
        }        
    }

    void Update()
    {

    }

    void OnDestroy()
    {
    }
}
