// Stand-in for the game engine's maths types (UnityEngine's Vector2, Vector3, Quaternion, Mathf,
// Random and Color): only what the scripts call, built on System.Numerics.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

        public float magnitude { get { return ((N.Vector3)this).Length(); } }
        /// <summary>A vector too short to have a direction gives zero, as the engine's does.</summary>
        public Vector3 normalized { get { float m = magnitude; return m < 1e-5f ? zero : this * (1 / m); } }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static float Dot(Vector3 a, Vector3 b) { return N.Vector3.Dot(a, b); }

        public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
        public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static Vector3 operator *(float f, Vector3 a) { return a * f; }
        public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")"; }
    }

    /// <summary>Angles in degrees; Euler applies z, then x, then y, as the engine does.</summary>
    public struct Quaternion
    {
        internal N.Quaternion q;
        Quaternion(N.Quaternion q) { this.q = q; }
        const float Rad = (float)(System.Math.PI / 180);

        public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad)); }
        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
        public static Quaternion Inverse(Quaternion a) { return new Quaternion(N.Quaternion.Inverse(a.q)); }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1))); }

        /// <summary>The rotation that turns forward (z) towards the given direction, keeping y up.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            float m = forward.magnitude;
            if (m < 1e-5f) return identity;
            float yaw = (float)System.Math.Atan2(forward.x, forward.z);
            float pitch = -(float)System.Math.Asin(forward.y / m);
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(yaw, pitch, 0));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
        public static Vector3 operator *(Quaternion a, Vector3 v) { return N.Vector3.Transform(v, a.q); }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
        public static float Round(float f) { return (float)System.Math.Round(f); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        /// <summary>Host's call: makes the following draws repeatable.</summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }
        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// Here max is never returned, since NextDouble stays below 1. Unity's float Range can
        /// return max as well.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public struct Color
    {
        /// <summary>
        /// Unlike Unity's Color, which also has an alpha that this constructor sets to 1, this one
        /// has no alpha.
        /// </summary>
        public float r, g, b;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
    }
}
