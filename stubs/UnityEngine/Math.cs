// A stand-in of the Unity engine, written from this project's scripts: vectors, rotations, math and
// a seeded random source. Not the engine's code.
using System;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        internal float magnitude => Mathf.Sqrt(Dot(this, this));

        /// <summary>Makes the vector one long; a vector too short to have a direction becomes zero.</summary>
        public void Normalize() {
            float length = magnitude;
            this = length > 1e-5f ? this * (1f / length) : zero;
        }

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        /// <summary>The angle in degrees between two directions, 0 when either has no length.</summary>
        public static float Angle(Vector3 from, Vector3 to) {
            float lengths = from.magnitude * to.magnitude;
            return lengths < 1e-15f ? 0f : (float)(Math.Acos(Mathf.Clamp(Dot(from, to) / lengths, -1f, 1f)) * 180.0 / Math.PI);
        }

        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            var axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(axis, v) * 2f;
            return v + t * q.w + Vector3.Cross(axis, t);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion AngleAxis(float angle, Vector3 axis) {
            float length = axis.magnitude;
            if (length == 0f) {
                return identity;
            }
            double half = angle * Math.PI / 360.0;
            float s = (float)Math.Sin(half) / length;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        /// <summary>Degrees applied around Z, then X, then Y.</summary>
        public static Quaternion Euler(Vector3 euler) =>
            AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, new Vector3(1f, 0f, 0f)) * AngleAxis(euler.z, new Vector3(0f, 0f, 1f));

        /// <summary>The Euler angles, each in [0, 360), that Euler turns back into this rotation.</summary>
        public Vector3 eulerAngles {
            get {
                double m12 = 2.0 * (y * z - w * x);
                double pitch = Math.Asin(Math.Clamp(-m12, -1.0, 1.0));
                double yaw, roll = 0.0;
                if (Math.Abs(m12) < 0.99999) {
                    yaw = Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
                    roll = Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
                } else {
                    yaw = Math.Atan2(-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z));
                }
                return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
            }
        }

        private static float Degrees(double radians) {
            float degrees = (float)((radians * 180.0 / Math.PI % 360.0 + 360.0) % 360.0);
            return degrees >= 360f ? 0f : degrees;
        }

        /// <summary>The rotation whose forward (z) axis points along forward, with y toward upwards.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
            // With a zero forward this stub returns (0, 0, 0.5, 0), which is not a unit rotation,
            // while Unity logs that the viewing vector is zero and returns identity; here forward,
            // right and up all become zero, every m is 0, each test fails and t is 2.
            forward.Normalize();
            Vector3 right = Vector3.Cross(upwards, forward);
            right.Normalize();
            Vector3 up = Vector3.Cross(forward, right);
            float m00 = right.x, m01 = up.x, m02 = forward.x;
            float m10 = right.y, m11 = up.y, m12 = forward.y;
            float m20 = right.z, m21 = up.z, m22 = forward.z;
            float trace = m00 + m11 + m22;
            if (trace > 0f) {
                float s = Mathf.Sqrt(trace + 1f) * 2f;
                return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4f);
            }
            if (m00 > m11 && m00 > m22) {
                float s = Mathf.Sqrt(1f + m00 - m11 - m22) * 2f;
                return new Quaternion(s / 4f, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            if (m11 > m22) {
                float s = Mathf.Sqrt(1f + m11 - m00 - m22) * 2f;
                return new Quaternion((m01 + m10) / s, s / 4f, (m12 + m21) / s, (m02 - m20) / s);
            }
            float t = Mathf.Sqrt(1f + m22 - m00 - m11) * 2f;
            return new Quaternion((m02 + m20) / t, (m12 + m21) / t, t / 4f, (m10 - m01) / t);
        }
    }

    public static class Mathf {
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random {
        private static System.Random _source = new System.Random();

        /// <summary>
        /// The seed feeds System.Random, so a seed gives other numbers than Unity's generator does;
        /// NextDouble stays below 1, so unlike Unity, maxInclusive itself is never returned.
        /// </summary>
        public static void InitState(int seed) => _source = new System.Random(seed);

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)_source.NextDouble() * (maxInclusive - minInclusive);
    }
}
