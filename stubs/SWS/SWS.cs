// Stand-in for Simple Waypoint System (namespace SWS): PathManager holds the waypoints; splineMove moves its transform
// through them at its speed over the simulated time (a linear DOTween DOPath) and fires the event of each waypoint
// when the mover reaches it; navMove (NavMesh movement) never moves here, as there is no navigation mesh.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5f;
        public AxisConstraint lockRotation;
        public List<UnityEvent> events = new List<UnityEvent>();

        // The running move, not copied by Instantiate (as Unity does not serialize it).
        class Move { public Tweener tween; public float[] reachTimes; public int lastReached = -1; }
        readonly Move move = new Move();

        public Tweener tween { get { return move.tween; } }

        // Starts at the first waypoint and moves through the others at speed units a second.
        public void StartMove()
        {
            if (tween != null) tween.Kill();
            move.tween = null; move.lastReached = -1;
            Transform[] wps = pathContainer != null ? pathContainer.waypoints : null;
            if (wps == null || wps.Length == 0) { Debug.LogWarning(name + ": splineMove has no path to move on"); return; }

            var points = new Vector3[wps.Length - 1];
            var reachTimes = new float[wps.Length];
            float length = 0f;
            for (int i = 1; i < wps.Length; i++)
            {
                points[i - 1] = wps[i].position;
                length += Vector3.Distance(wps[i - 1].position, wps[i].position);
                reachTimes[i] = speed > 0f ? length / speed : 0f;
            }
            float duration = speed > 0f ? length / speed : 0f;

            transform.position = wps[0].position;
            move.reachTimes = reachTimes;
            move.tween = transform.DOPath(points, duration, PathType.Linear, PathMode.Full3D, 1).SetEase(Ease.Linear);
            move.tween.autoKill = false;
            Reached(0);
        }

        public void Pause() { if (tween != null) tween.playing = false; }

        public void Resume() { if (tween != null) tween.playing = true; }

        void Update()
        {
            if (tween == null || !tween.active) return;
            float at = tween.fullPosition;
            int k = 0;
            while (k + 1 < move.reachTimes.Length && move.reachTimes[k + 1] <= at + 1e-4f) k++;
            if (k < move.lastReached) move.lastReached = k;
            for (int i = move.lastReached + 1; i <= k; i++) Reached(i);
        }

        void Reached(int index)
        {
            move.lastReached = index;
            if (index < events.Count && events[index] != null) events[index].Invoke();
        }

        void OnDestroy() { if (tween != null) tween.Kill(); }
    }

    public class navMove : MonoBehaviour
    {
        public void Stop() { }
    }
}
