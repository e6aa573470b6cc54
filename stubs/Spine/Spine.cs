// Stand-in for the Spine runtime core (namespace Spine): AnimationState, Skeleton and Slot. Plain: they record the
// animation names per track, the skin, the slot colours and the flip; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        class Entry { public string name; public bool loop; public float delay; }
        class Track { public Entry current; public float time; public readonly Queue<Entry> queue = new Queue<Entry>(); }

        readonly Dictionary<int, Track> tracks = new Dictionary<int, Track>();

        Track Get(int index)
        {
            Track t;
            if (!tracks.TryGetValue(index, out t)) tracks[index] = t = new Track();
            return t;
        }

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Track t = Get(trackIndex);
            t.queue.Clear();
            t.current = new Entry { name = animationName, loop = loop };
            t.time = 0f;
        }

        // Queued after the track's current animation, starting delay seconds after it started.
        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            Track t = Get(trackIndex);
            var e = new Entry { name = animationName, loop = loop, delay = delay };
            if (t.current == null) { t.current = e; t.time = 0f; }
            else t.queue.Enqueue(e);
        }

        public void ClearTracks() { tracks.Clear(); }

        // Stand-in only: advanced by the owning component each frame; the name playing on a track (null if none).
        internal void Update(float delta)
        {
            foreach (Track t in tracks.Values)
            {
                t.time += delta;
                while (t.queue.Count > 0 && t.time >= t.queue.Peek().delay)
                {
                    t.time -= t.queue.Peek().delay;
                    t.current = t.queue.Dequeue();
                }
            }
        }
        public string Current(int trackIndex)
        {
            Track t;
            return tracks.TryGetValue(trackIndex, out t) && t.current != null ? t.current.name : null;
        }
    }

    public class Skeleton
    {
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public bool flipX;
        public string SkinName { get; private set; }

        public void SetSkin(string skinName) { SkinName = skinName; }

        public void SetSlotsToSetupPose() { foreach (Slot s in slots.Values) s.color = Color.white; }

        public Slot FindSlot(string slotName)
        {
            Slot s;
            if (!slots.TryGetValue(slotName, out s)) slots[slotName] = s = new Slot();
            return s;
        }
    }

    public class Slot
    {
        public Color color = Color.white;

        public void SetColor(Color c) { color = c; }
    }
}
