// Stand-in for UnityEngine's value types: Vector2, Vector3, Quaternion, Color, Rect, Mathf, Random.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity { get { return new Quaternion { w = 1f }; } }

        /// <summary>Only the angles are kept; nothing here rotates anything.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { x = x, y = y, z = z, w = 1f };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
    }

    public struct Rect
    {
        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>
        /// The same seed gives other numbers than in Unity, because System.Random is used as the
        /// generator.
        /// </summary>
        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>max is exclusive for ints, as in Unity.</summary>
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

        /// <summary>
        /// NextDouble stays below 1, so max itself is never returned; Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }

        public static Vector3 insideUnitSphere
        {
            // Each axis is drawn from the cube -0.57 to 0.57, so the longest result is
            // sqrt(3)·0.57 ≈ 0.99. That keeps it inside the unit sphere, but not spread evenly
            // through it as Unity's is.
            get { return new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)) * 0.57f; }
        }
    }
}
