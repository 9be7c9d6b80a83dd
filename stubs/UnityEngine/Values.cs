// Stand-in for Unity 4's UnityEngine (not the engine): the value types and enums that the scripts use.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;
        public Vector2 (float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float) Math.Sqrt (sqrMagnitude);
        public static Vector3 zero => new Vector3 (0, 0, 0);
        public static Vector3 up => new Vector3 (0, 1, 0);
        public static Vector3 down => new Vector3 (0, -1, 0);
        public static Vector3 left => new Vector3 (-1, 0, 0);
        public static Vector3 right => new Vector3 (1, 0, 0);
        public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
        public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
    }

    public struct Color {
        public float r, g, b, a;
        public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color (1, 1, 1, 1);
        public static Color yellow => new Color (1, 1, 0, 1);
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        /// <summary>
        /// Internal here; Unity's Rect.Contains is public and takes a point vector.
        /// </summary>
        internal bool Contains (float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
    }

    public struct Matrix4x4 {
        /// <summary>
        /// Holds only a scale; Unity's Matrix4x4 holds a full 4×4 transform.
        /// </summary>
        internal Vector3 scale;
        public static Matrix4x4 Scale (Vector3 v) => new Matrix4x4 { scale = v };
    }

    public struct Ray {
        public Vector3 origin, direction;
        public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public struct Touch {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>
    /// Stationary and Canceled are missing here, unlike Unity's TouchPhase.
    /// </summary>
    public enum TouchPhase { Began, Moved, Ended }

    /// <summary>
    /// Only two key codes exist here, while Unity's KeyCode names every key.
    /// </summary>
    public enum KeyCode { None, Escape }

    public enum SystemLanguage { Arabic, Chinese, English, French, German, Hebrew, Japanese, Korean, Spanish, Thai, Vietnamese, Unknown }
}
