/*
 * Moves this object along a Catmull-Rom path through the positions of the assigned point
 * transforms, with progress eased by the acceleration curve over duration seconds.
 */
using UnityEngine;
using DG.Tweening;

public class CurveTravel : MonoBehaviour {

    public Transform[] curvePointsGO;
    
    private Vector3[] curvePoints;

    public AnimationCurve acceleration;
    public float duration = 1f;
    // Start is called before the first frame update
    void Start()
    {
        // The positions are copied once here, so moving the point objects afterwards does not
        // change the path that is already running.
        ArrayPosition();
        transform.DOPath(curvePoints, duration, PathType.CatmullRom, PathMode.TopDown2D, 2, Color.red).SetEase(acceleration);
    }

    public void ArrayPosition()
    {
        curvePoints = new Vector3[curvePointsGO.Length];
        for (int i = 0; i < curvePointsGO.Length; i++)
        {
            curvePoints[i] = curvePointsGO[i].position;
        }
    }
}
