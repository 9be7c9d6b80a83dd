// Stand-in for Unity 4's UnityEngine (not the engine): its static classes, as design.md describes them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class Mathf {
        public const float PI = (float) Math.PI;
        public static float Min (float a, float b) => Math.Min (a, b);
        public static float Abs (float f) => Math.Abs (f);
        public static float Atan2 (float y, float x) => (float) Math.Atan2 (y, x);
    }

    public static class Time {
        public static float time { get; internal set; }
    }

    public static class Screen {
        /// <summary>
        /// A fixed 800 × 600 screen, while Unity reports the real window size.
        /// </summary>
        public static int width => 800;
        public static int height => 600;
    }

    // The host sets the mouse and the events of the next frame; the frame clears the events.
    public static class Input {
        public static Vector3 mousePosition;
        public static bool fire1Down, fire1Up;
        public static KeyCode keyDown;
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch (int index) => touches[index];
        public static bool GetKeyDown (KeyCode key) => key == keyDown;
        public static bool GetButtonDown (string buttonName) => buttonName == "Fire1" && fire1Down;
        public static bool GetButtonUp (string buttonName) => buttonName == "Fire1" && fire1Up;

        internal static void Clear () {
            fire1Down = fire1Up = false;
            keyDown = KeyCode.None;
            touches = new Touch[0];
        }
    }

    public static class Application {
        public static SystemLanguage systemLanguage {
            get {
                var culture = CultureInfo.CurrentUICulture;
                SystemLanguage language;
                return Enum.TryParse ((culture.IsNeutralCulture ? culture : culture.Parent).EnglishName, out language) ? language : SystemLanguage.Unknown;
            }
        }

        // From a script, at the end of the frame; from the host, between frames, at once.
        public static void LoadLevel (string name) {
            if (Engine.inFrame) {
                Engine.pendingLevel = name;
            } else {
                Engine.Load (name);
            }
        }
    }

    public static class Resources {
        public static Object Load (string path, Type systemTypeInstance) {
            // Only text files load, as a TextAsset whatever type is asked, else null; Unity loads
            // assets of the asked type from Resources folders.
            var file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists (file) ? new TextAsset { text = File.ReadAllText (file) } : null;
        }
    }

    // Ints in a text file beside the program, a key=value a line.
    public static class PlayerPrefs {
        private static readonly string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values => values ??= File.Exists (file)
            ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
            : new Dictionary<string, int> ();

        public static int GetInt (string key, int defaultValue) => Values.TryGetValue (key, out var value) ? value : defaultValue;

        public static void SetInt (string key, int value) {
            Values[key] = value;
            // Every change is written to the file at once; Unity writes PlayerPrefs on quit or on
            // Save.
            Save ();
        }

        public static void DeleteAll () {
            Values.Clear ();
            Save ();
        }

        private static void Save () {
            File.WriteAllLines (file, values.Select (p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug {
        public static void Log (object message) {
            Console.WriteLine (message);
        }
    }

    public static class Physics {
        public static Vector3 gravity = new Vector3 (0, -9.81f, 0);

        public static bool Raycast (Ray ray, out RaycastHit hitInfo) => Raycast (ray, out hitInfo, float.PositiveInfinity);

        // The nearest active sphere collider that the ray meets.
        public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = new RaycastHit ();
            foreach (Collider c in Object.FindObjectsOfType (typeof (Collider))) {
                var toCentre = c.transform.position - ray.origin;
                var along = toCentre.x * ray.direction.x + toCentre.y * ray.direction.y + toCentre.z * ray.direction.z;
                var across = toCentre.sqrMagnitude - along * along;
                var distance = along - (float) Math.Sqrt (c.radius * c.radius - across);
                if (across <= c.radius * c.radius && distance >= 0 && distance <= maxDistance && (!hitInfo.collider || distance < hitInfo.distance)) {
                    hitInfo = new RaycastHit { collider = c, distance = distance };
                }
            }
            return hitInfo.collider;
        }
    }

    // No drawing: each control is recorded for the host, and a button is true when Fire1 goes up inside it.
    public static class GUI {
        public static Matrix4x4 matrix;
        public static GUISkin skin;

        public static bool Button (Rect position, string text) {
            Engine.drawn.Add (text);
            return Released (position);
        }

        public static bool Button (Rect position, Texture image, GUIStyle style) {
            Engine.drawn.Add (image ? image.name : "");
            return Released (position);
        }

        internal static bool Released (Rect position) {
            // The mouse y is turned into GUI's top-down pixels and divided by the matrix scale, so
            // mouse y 590 becomes 10; Unity applies the whole GUI.matrix, not just its scale.
            return Input.GetButtonUp ("Fire1") && position.Contains (Input.mousePosition.x / matrix.scale.x, (Screen.height - Input.mousePosition.y) / matrix.scale.y);
        }
    }

    // No layout: a button is true when Fire1 goes up inside the current area.
    public static class GUILayout {
        private static Rect? area;
        public static void BeginArea (Rect screenRect, string text, string style) { area = screenRect; }
        public static void EndArea () { area = null; }
        public static void BeginVertical () { }
        public static void EndVertical () { }
        public static void BeginHorizontal () { }
        public static void EndHorizontal () { }
        public static void FlexibleSpace () { }
        public static void Label (string text) { Engine.drawn.Add (text); }
        public static void Label (Texture image) { Engine.drawn.Add (image.name); }

        public static bool Button (string text) {
            Engine.drawn.Add (text);
            // Outside an area, any Fire1 release anywhere makes this true; Unity tests the
            // button's own laid-out rect.
            return area.HasValue ? GUI.Released (area.Value) : Input.GetButtonUp ("Fire1");
        }
    }
}
