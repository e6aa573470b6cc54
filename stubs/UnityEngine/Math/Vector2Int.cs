// Stand-in for UnityEngine.Vector2Int (Unity engine): plain integer 2D value type.
using System;

namespace UnityEngine
{
    public struct Vector2Int : IEquatable<Vector2Int>
    {
        private int m_X;
        private int m_Y;

        public Vector2Int(int x, int y) { m_X = x; m_Y = y; }

        public int x { get { return m_X; } set { m_X = value; } }
        public int y { get { return m_Y; } set { m_Y = value; } }

        /// <summary>
        /// This stub has no ==, != or arithmetic operators, all of which Unity's Vector2Int
        /// provides.
        /// </summary>
        public override bool Equals(object other) { return other is Vector2Int && Equals((Vector2Int)other); }
        public bool Equals(Vector2Int other) { return m_X == other.m_X && m_Y == other.m_Y; }
        public override int GetHashCode() { return m_X.GetHashCode() ^ (m_Y.GetHashCode() << 2); }
        public override string ToString() { return string.Format("({0}, {1})", m_X, m_Y); }
    }
}
