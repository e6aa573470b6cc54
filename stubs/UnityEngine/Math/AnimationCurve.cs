// Stand-in for UnityEngine.AnimationCurve (Unity engine): keyframed curve evaluated with cubic Hermite
// interpolation between keys (tangents as slopes), clamped outside the first and last key.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [System.Serializable]
    public class AnimationCurve
    {
        private readonly List<Keyframe> m_Keys = new List<Keyframe>();
        // Keys added by AddKey(time, value) keep smooth tangents that follow their neighbours.
        private readonly List<bool> m_Auto = new List<bool>();

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return m_Keys.ToArray(); }
            set
            {
                m_Keys.Clear();
                m_Auto.Clear();
                if (value != null) foreach (Keyframe k in value) Insert(k, false);
            }
        }

        // Adds a key with smooth tangents; returns its index, or -1 if a key already sits at that time.
        public int AddKey(float time, float value)
        {
            int index = Insert(new Keyframe(time, value), true);
            if (index >= 0) UpdateAutoAround(index);
            return index;
        }

        private int Insert(Keyframe key, bool auto)
        {
            int i = 0;
            while (i < m_Keys.Count && m_Keys[i].time < key.time) i++;
            if (i < m_Keys.Count && m_Keys[i].time == key.time) return -1;
            m_Keys.Insert(i, key);
            m_Auto.Insert(i, auto);
            return i;
        }

        private void UpdateAutoAround(int index)
        {
            UpdateAuto(index - 1);
            UpdateAuto(index);
            UpdateAuto(index + 1);
        }

        // Slope toward the one neighbour at the ends, mean of both neighbour slopes inside.
        private void UpdateAuto(int index)
        {
            if (index < 0 || index >= m_Keys.Count || !m_Auto[index]) return;
            Keyframe k = m_Keys[index];
            float m = 0f;
            if (m_Keys.Count < 2) m = 0f;
            else if (index == 0) m = Slope(k, m_Keys[1]);
            else if (index == m_Keys.Count - 1) m = Slope(m_Keys[index - 1], k);
            else m = 0.5f * (Slope(m_Keys[index - 1], k) + Slope(k, m_Keys[index + 1]));
            k.inTangent = m;
            k.outTangent = m;
            m_Keys[index] = k;
        }

        private static float Slope(Keyframe a, Keyframe b)
        {
            float dt = b.time - a.time;
            return dt != 0f ? (b.value - a.value) / dt : 0f;
        }

        public float Evaluate(float time)
        {
            int n = m_Keys.Count;
            if (n == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            float m0 = k0.outTangent, m1 = k1.inTangent;
            if (float.IsInfinity(m0) || float.IsInfinity(m1)) return k0.value;
            float s = (time - k0.time) / dt;
            float s2 = s * s, s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * m0 + h01 * k1.value + h11 * dt * m1;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
            float t = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
        }
    }
}
