/*
 * Moves the object in a straight line from initPos to targetPos over duration seconds and restarts
 * the trip each time the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarBehaviour : MonoBehaviour
{
    public Transform targetPos;
    public float duration;
    public Vector3 initPos;

    private IEnumerator currentState;

    void Start()
    {
        initPos = transform.position;
        ChangeState(Travel());
    }

    private void OnEnable()
    {
        // Keeps the first recorded start point, so later re-enables fly again from there rather
        // than from where the star stopped.
        if(initPos == Vector3.zero)
        {
            initPos = transform.position;
        }
        ChangeState(Travel());
    }

    private IEnumerator Travel()
    {
        float t = 0;

        do
        {
            t += Time.deltaTime / duration;
            transform.position = Vector3.Lerp(initPos, targetPos.position, t);
            yield return null;
        }
        while (t < 1);
    }

    private void ChangeState(IEnumerator newState)
    {
        // Stops the trip that OnEnable started when Start begins a new one, so only one coroutine
        // writes the position.
        if(currentState != null)
        {
            StopCoroutine(currentState);
        }

        currentState = newState;
        StartCoroutine(currentState);
    }
}
