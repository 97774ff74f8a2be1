// Unity engine stand-in: value types and math (Vector3, Rect, Color, Mathf, Random).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A point or size in 3D. == is Unity's approximate compare.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        /// <summary>Equal when the squared distance is under 1e-10, as in Unity.</summary>
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
        }

        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
    }

    /// <summary>A rectangle.</summary>
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float left, float top, float width, float height) { x = left; y = top; this.width = width; this.height = height; }
    }

    /// <summary>A colour with alpha, components 0..1.</summary>
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    /// <summary>Math helpers.</summary>
    public static class Mathf
    {
        /// <summary>Rounds to the nearest integer; halves go to the even one.</summary>
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    /// <summary>Random numbers.</summary>
    public static class Random
    {
        private static System.Random rng = new System.Random();

        /// <summary>An integer from min up to, but not including, max.</summary>
        public static int Range(int min, int max) { return rng.Next(min, max); }
    }
}
