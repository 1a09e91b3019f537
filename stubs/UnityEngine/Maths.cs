// Stands in for part of the Unity engine: the maths types Vector2, Vector3, Quaternion and Mathf.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public void Normalize()
        {
            float m = magnitude;
            if (m > 1E-05f)
            {
                x /= m;
                y /= m;
            }
            else
            {
                x = 0f;
                y = 0f;
            }
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y)
        {
            this.x = x;
            this.y = y;
            z = 0f;
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// These fields are internal here, while Unity's Quaternion has public x, y, z and w
        /// fields.
        /// </summary>
        internal float x;
        internal float y;
        internal float z;
        internal float w;

        /// <summary>
        /// This constructor is private in this stub, unlike Unity's public Quaternion(x, y, z, w)
        /// constructor.
        /// </summary>
        Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        // Rotation about 'axis' by 'angle' degrees.
        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double len = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            if (len < 1E-06) return identity;
            double half = angle * Math.PI / 360.0, s = Math.Sin(half) / len;
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
        }

        // Unity's order: about z, then x, then y.
        internal static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, new Vector3(0f, 1f, 0f)).Multiply(AngleAxis(x, new Vector3(1f, 0f, 0f))).Multiply(AngleAxis(z, new Vector3(0f, 0f, 1f)));
        }

        internal Quaternion Multiply(Quaternion b)
        {
            Quaternion q = new Quaternion(
                w * b.x + x * b.w + y * b.z - z * b.y,
                w * b.y + y * b.w + z * b.x - x * b.z,
                w * b.z + z * b.w + x * b.y - y * b.x,
                w * b.w - x * b.x - y * b.y - z * b.z);
            // The product is renormalised to unit length here, while Unity's Quaternion
            // multiplication returns the raw product without renormalising it.
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            if (n > 0f && n != 1f)
            {
                q.x /= n;
                q.y /= n;
                q.z /= n;
                q.w /= n;
            }
            return q;
        }

        internal Quaternion Inverse()
        {
            return new Quaternion(-x, -y, -z, w);
        }

        internal Vector3 Rotate(Vector3 v)
        {
            float x2 = x * 2f, y2 = y * 2f, z2 = z * 2f;
            float xx = x * x2, yy = y * y2, zz = z * z2, xy = x * y2, xz = x * z2, yz = y * z2;
            float wx = w * x2, wy = w * y2, wz = w * z2;
            return new Vector3(
                (1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
                (xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
                (xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static float Ceil(float f)
        {
            return (float)Math.Ceiling(f);
        }

        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        // Halves round to the even number, as in Unity.
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        // t is clamped to [0, 1].
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static int Max(int a, int b)
        {
            return a > b ? a : b;
        }

        // 1 for zero and positive values, as in Unity.
        public static float Sign(float f)
        {
            return f >= 0f ? 1f : -1f;
        }
    }
}
