// Stand-in for Unity 4 (not the engine): what the host drives, the loaded scene, its registered builders and one frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public static class Engine {
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action> ();
        public static readonly List<string> drawn = new List<string> ();
        public static string loadedLevel { get; private set; }
        internal static readonly List<GameObject> objects = new List<GameObject> ();
        internal static bool inFrame;
        internal static string pendingLevel;
        private static GameObject pressed;

        internal static void Load (string name) {
            if (!levels.TryGetValue (name, out var build)) {
                Console.WriteLine ("Error: level '" + name + "' is not registered");
                return;
            }
            objects.RemoveAll (o => !o.kept);
            loadedLevel = name;
            build ();
        }

        // One frame of 1/60 s.
        public static void Frame () {
            inFrame = true;
            // Time advances a fixed 1/60 s each frame, unlike Unity, where Time.time follows real
            // frame durations.
            Time.time += 1f / 60;
            drawn.Clear ();
            // Start comes first, as in Unity, so that a script has started before it gets a mouse message.
            var scripts = (MonoBehaviour[]) Object.FindObjectsOfType (typeof (MonoBehaviour));
            foreach (var script in scripts.Where (s => !s.started)) {
                script.started = true;
                script.Call ("Start");
            }
            RaycastHit hit;
            if (Input.GetButtonDown ("Fire1") && Camera.main && Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit)) {
                pressed = hit.collider.gameObject;
                pressed.SendMessage ("OnMouseDown");
            }
            if (Input.GetButtonUp ("Fire1") && pressed) {
                pressed.SendMessage ("OnMouseUp");
                pressed = null;
            }
            foreach (Rigidbody body in Object.FindObjectsOfType (typeof (Rigidbody))) {
                // Bodies move only by their set velocities, with no gravity, drag or collisions,
                // unlike Unity's physics step.
                body.transform.position += body.velocity / 60;
                body.transform.Rotate (body.angularVelocity * (float) (180 / Math.PI / 60));
            }
            foreach (var script in scripts) {
                script.Call ("Update");
            }
            foreach (var script in scripts) {
                GUI.matrix = Matrix4x4.Scale (new Vector3 (1, 1, 1));
                script.Call ("OnGUI");
            }
            Input.Clear ();
            inFrame = false;
            if (pendingLevel != null) {
                Load (pendingLevel);
                pendingLevel = null;
            }
        }
    }
}
