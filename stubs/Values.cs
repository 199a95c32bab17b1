// Stand-in for the Unity engine (not Unity's code): vectors, rotations, colours, maths and a seeded Random.
using System;
using System.Globalization;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? new Vector2(x / magnitude, y / magnitude) : default;

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static float Distance(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y).magnitude;

        // Degrees between the two directions, 0 to 180.
        public static float Angle(Vector2 from, Vector2 to)
        {
            float lengths = from.magnitude * to.magnitude;
            if (lengths < 1e-15f) return 0;
            return MathF.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) * Mathf.Rad2Deg;
        }

        public override string ToString() => string.Create(CultureInfo.InvariantCulture, $"({x:F2}, {y:F2})");
    }

    /// <summary>
    /// As a record, == here compares exactly, so (1, 1, 1.000001) != Vector3.one. Unity's == counts
    /// vectors within about 1e-5 as equal.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? new Vector3(x / magnitude, y / magnitude, z / magnitude) : default;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public override string ToString() => string.Create(CultureInfo.InvariantCulture, $"({x:F2}, {y:F2}, {z:F2})");
    }

    public record struct Vector3Int(int x, int y, int z);

    // The stand-in keeps a rotation as its Euler angles in degrees.
    public record struct Quaternion(Vector3 eulerAngles)
    {
        /// <summary>
        /// Here default is the identity, while Unity's default(Quaternion) is all zeros and no
        /// valid rotation. Also, == here compares the Euler angles exactly, unlike Unity's
        /// near-equality test.
        /// </summary>
        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(new Vector3(x, y, z));

        // Turns the point about Z, then X, then Y.
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            (point.x, point.y) = Turn(point.x, point.y, rotation.eulerAngles.z);
            (point.y, point.z) = Turn(point.y, point.z, rotation.eulerAngles.x);
            (point.z, point.x) = Turn(point.z, point.x, rotation.eulerAngles.y);
            return point;
        }

        static (float, float) Turn(float a, float b, float degrees)
        {
            double r = degrees * Math.PI / 180;
            return ((float)(a * Math.Cos(r) - b * Math.Sin(r)), (float)(a * Math.Sin(r) + b * Math.Cos(r)));
        }

        public override string ToString() => "Euler" + eulerAngles;
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public record struct Color(float r, float g, float b, float a = 1)
    {
        public static Color red => new Color(1, 0, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color white => new Color(1, 1, 1);

        public override string ToString() => string.Create(CultureInfo.InvariantCulture, $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    // Seeded the same each run, so a recorded input replays the same game.
    public static class Random
    {
        static System.Random random = new System.Random(0);

        internal static void Reset() => random = new System.Random(0);

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = random.NextDouble() * 2 * Math.PI, length = Math.Sqrt(random.NextDouble());
                return new Vector2((float)(length * Math.Cos(angle)), (float)(length * Math.Sin(angle)));
            }
        }
    }
}
