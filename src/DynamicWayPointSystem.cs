/*
 * Replaces a PathManager's waypoints with the ones listed here during Awake, which runs before any
 * Start. One second after Start, it also makes the npc's splineMove call reachPathPosition(2) on
 * its NPC when the splineMove's third event fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;
using UnityEngine.Events;

public class DynamicWayPointSystem : MonoBehaviour
{

    #region public members

    /// <summary>
    /// Waypoints, that will replace the current ones. 
    /// You can change the childs order, orientation and add/remove childs.
    /// Changes during playmode don't apply. 
    /// </summary>
    public Transform[] wayPoints;

    /// <summary>
    /// If necessary, it's possible to set a different PathManager component.
    /// Otherwise it will use the PathManager that is attached on this gameObject.
    /// </summary>
    public PathManager pm;
    public Transform npc;

    #endregion

    void Awake()
    {
        // use own PathManager if none was set in the Inspector
        if (pm == null)
        {
            // If no PathManager was set in the Inspector, one must be attached to this object,
            // because the next assignment dereferences pm.
            pm = this.GetComponent<PathManager>();
        }
        // assign the temporary waypoints
        pm.waypoints = wayPoints;
    }

    void Start()
    {
        StartCoroutine(setPathEventsCoroutine());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator setPathEventsCoroutine()
    {
        yield return new WaitForSeconds(1f);
        setPathEvents();
    }

    /// <summary>
    /// Method call to set the path events
    /// </summary>
    public void setPathEvents()
    {
        NPC NPCreceiver = npc.GetComponent<NPC>();

        // Index 2 is the third entry of splineMove's event list, so that list must hold at least
        // three events.
        UnityEvent customEvent = npc.GetComponent<SWS.splineMove>().events[2];

        // RemoveAllListeners clears only listeners added from code, so calling setPathEvents again
        // replaces the handler instead of stacking a second one.
        customEvent.RemoveAllListeners();
        customEvent.AddListener(() => NPCreceiver.reachPathPosition(2));
    }
}
