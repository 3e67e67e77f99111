// A plain stand-in for the Unity engine, not the engine itself: the value types that the game's
// scripts and the example host use, with only the members that they call.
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

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        /// <summary>
        /// A zero vector stays zero in this stub; Unity also returns zero for any magnitude below
        /// 1e-5, where this stub divides instead.
        /// </summary>
        public Vector3 normalized => magnitude > 0f ? this * (1f / magnitude) : new Vector3();

        public static Vector3 ClampMagnitude(Vector3 vector, float maxLength)
        {
            return vector.magnitude > maxLength ? vector.normalized * maxLength : vector;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(float d, Vector3 v)
        {
            return new Vector3(d * v.x, d * v.y, d * v.z);
        }

        public static Vector3 operator *(Vector3 v, float d)
        {
            return d * v;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        private Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        // Degrees, turned about z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return Multiply(Multiply(Turn(0f, 1f, 0f, y), Turn(1f, 0f, 0f, x)), Turn(0f, 0f, 1f, z));
        }

        private static Quaternion Turn(float ax, float ay, float az, float degrees)
        {
            float sin = (float)Math.Sin(degrees * Math.PI / 360.0);
            return new Quaternion(ax * sin, ay * sin, az * sin, (float)Math.Cos(degrees * Math.PI / 360.0));
        }

        private static Quaternion Multiply(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                                  a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                                  a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                                  a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        // Rotates the vector: v + w t + u x t, where u is the vector part and t = 2 (u x v).
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Cross(u, v);
            return v + q.w * t + Cross(u, t);
        }

        private static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public class Gradient
    {
        // Keys in order of time; white to white until the host sets them.
        public GradientColorKey[] colorKeys = { new GradientColorKey(new Color(1f, 1f, 1f), 0f), new GradientColorKey(new Color(1f, 1f, 1f), 1f) };

        public Color Evaluate(float time)
        {
            time = Math.Clamp(time, 0f, 1f);
            for (int i = 1; i < colorKeys.Length; i++)
            {
                GradientColorKey from = colorKeys[i - 1], to = colorKeys[i];
                if (time <= to.time)
                {
                    float f = time <= from.time ? 0f : (time - from.time) / (to.time - from.time);
                    // Alpha is blended from the colour keys here; Unity ignores the alpha of
                    // colour keys and takes alpha from separate alpha keys, which this stub lacks.
                    return new Color(from.color.r + (to.color.r - from.color.r) * f, from.color.g + (to.color.g - from.color.g) * f,
                                     from.color.b + (to.color.b - from.color.b) * f, from.color.a + (to.color.a - from.color.a) * f);
                }
            }
            return colorKeys[colorKeys.Length - 1].color;
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }
    }
}
