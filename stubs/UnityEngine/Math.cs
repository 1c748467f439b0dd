// Stand-in for the Unity 4 engine's math types (Vector2, Vector3, Quaternion, Rect, Mathf, Random),
// with the engine's documented meaning.
using System;
using System.Globalization;

namespace UnityEngine {

/// <summary>
/// This stub keeps only x, y and the widening to Vector3 with z = 0. Unity's Vector2 also has
/// arithmetic operators, magnitude, normalization and a conversion from Vector3.
/// </summary>
public struct Vector2 {
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
}

/// <summary>
/// There is no == or != here. Unity's Vector3 has them and counts vectors within about 1e-5 of each
/// other as equal. This stub also lacks Unity's Dot, Cross, normalized and sqrMagnitude.
/// </summary>
public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public Vector3(float x, float y) : this(x, y, 0f) { }

    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
    public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
    public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
    public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

    // A vector too short to have a direction becomes zero.
    public void Normalize() {
        float m = magnitude;
        this = m > 1e-5f ? this / m : zero;
    }

    public static Vector3 ClampMagnitude(Vector3 v, float maxLength) {
        float m = v.magnitude;
        return m > maxLength ? v * (maxLength / m) : v;
    }

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
        Vector3 d = target - current;
        float m = d.magnitude;
        return m <= maxDistanceDelta || m == 0f ? target : current + d / m * maxDistanceDelta;
    }

    public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

    public override string ToString() {
        return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }
}

public struct Quaternion {
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

    // Rotates z degrees about z, then x about x, then y about y, as the engine does.
    public static Quaternion Euler(float x, float y, float z) {
        double hx = x * Mathf.Deg2Rad / 2, hy = y * Mathf.Deg2Rad / 2, hz = z * Mathf.Deg2Rad / 2;
        double cx = Math.Cos(hx), sx = Math.Sin(hx), cy = Math.Cos(hy), sy = Math.Sin(hy);
        double cz = Math.Cos(hz), sz = Math.Sin(hz);
        return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
                              (float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
    }

    public Vector3 eulerAngles {
        get {
            double ex = Math.Asin(Math.Max(-1.0, Math.Min(1.0, 2.0 * (w * x - y * z))));
            double ey = Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
            double ez = Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
            Func<double, float> deg = a => (float)((a * 180.0 / Math.PI + 360.0) % 360.0);
            return new Vector3(deg(ex), deg(ey), deg(ez));
        }
    }
}

public struct Rect {
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height) {
        this.x = x; this.y = y; this.width = width; this.height = height;
    }

    public bool Contains(Vector3 p) {
        return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }
}

public static class Mathf {
    public const float PI = (float)Math.PI;
    public const float Deg2Rad = PI / 180f;
    public const float Rad2Deg = 180f / PI;

    public static float Sin(float f) { return (float)Math.Sin(f); }
    public static float Cos(float f) { return (float)Math.Cos(f); }
    public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    public static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

    public static float MoveTowards(float current, float target, float maxDelta) {
        if (Math.Abs(target - current) <= maxDelta) return target;
        return current + Math.Sign(target - current) * maxDelta;
    }

    public static float SmoothStep(float from, float to, float t) {
        t = Clamp01(t);
        t = -2f * t * t * t + 3f * t * t;
        return to * t + from * (1f - t);
    }
}

public static class Random {
    private static readonly System.Random rng = new System.Random();

    // From 0 to 1, both included.
    public static float value { get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); } }

    public static Quaternion rotation {
        get {
            double u1 = rng.NextDouble(), u2 = rng.NextDouble() * 2 * Math.PI, u3 = rng.NextDouble() * 2 * Math.PI;
            double a = Math.Sqrt(1 - u1), b = Math.Sqrt(u1);
            return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)),
                                  (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
        }
    }

    // The max is left out; with max at or below min the result is min.
    public static int Range(int min, int max) { return max > min ? min + rng.Next(max - min) : min; }

    // Both ends are included.
    public static float Range(float min, float max) { return min + (max - min) * value; }
}
}
