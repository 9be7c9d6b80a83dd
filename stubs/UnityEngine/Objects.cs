// Stand-in for Unity 4's UnityEngine (not the engine): the scene's objects, their components and the assets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        private string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>
        /// Only a null test here; in Unity a destroyed object also counts as false.
        /// </summary>
        public static implicit operator bool (Object o) => (object) o != null;

        public static Object[] FindObjectsOfType (Type type) {
            // Results follow creation order, which Unity does not promise.
            var found = Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => type == typeof (GameObject) ? new Object[] { o } : o.components.Where (type.IsInstanceOfType).ToArray ()).ToArray ();
            var result = Array.CreateInstance (type, found.Length);
            found.CopyTo (result, 0);
            return (Object[]) result;
        }

        public static Object Instantiate (Object original) {
            // Only a GameObject can be copied here, and the copy is always active; Unity accepts
            // any Object and keeps the original's active state.
            var copy = Copy ((GameObject) original, null);
            copy.active = true;
            return copy;
        }

        private static GameObject Copy (GameObject original, Transform parent) {
            var copy = new GameObject (original.name) { active = original.active };
            copy.components.Clear ();
            foreach (var component in original.components) {
                copy.Add (component.Clone ());
            }
            copy.transform.parent = parent;
            foreach (var child in original.children) {
                Copy (child, copy.transform);
            }
            return copy;
        }

        public static void DontDestroyOnLoad (Object target) {
            ((GameObject) target).kept = true;
        }
    }

    public sealed class GameObject : Object {
        internal List<Component> components = new List<Component> ();
        internal bool kept;
        public bool active = true;

        public GameObject (string name) {
            this.name = name;
            AddComponent<Transform> ();
            Engine.objects.Add (this);
        }

        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject[] children => Engine.objects.Where (o => o.transform.parent == transform).ToArray ();
        public Transform transform => (Transform) components[0];
        public AudioSource audio => GetComponent<AudioSource> ();
        public Rigidbody rigidbody => GetComponent<Rigidbody> ();
        public Renderer renderer => GetComponent<Renderer> ();

        public static GameObject Find (string name) => Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
        public Component GetComponent (Type type) => components.Find (type.IsInstanceOfType);
        public T GetComponent<T> () where T : Component => (T) GetComponent (typeof (T));

        public Component[] GetComponentsInChildren (Type type) {
            return components.Where (type.IsInstanceOfType).Concat (children.Where (c => c.active).SelectMany (c => c.GetComponentsInChildren (type))).ToArray ();
        }

        public T AddComponent<T> () where T : Component, new () {
            var component = new T ();
            Add (component);
            return component;
        }

        internal void Add (Component component) {
            component.gameObject = this;
            components.Add (component);
        }

        public void SendMessage (string methodName) {
            // A missing receiver is silently ignored here; Unity's SendMessage logs an error by
            // default.
            foreach (var script in components.OfType<MonoBehaviour> ().ToArray ()) {
                script.Call (methodName);
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public AudioSource audio => gameObject.audio;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.renderer;
        public GUITexture guiTexture => gameObject.GetComponent<GUITexture> ();
        public Component GetComponent (Type type) => gameObject.GetComponent (type);
        /// <summary>
        /// A shallow copy: references still point at the originals and started is copied, so a copy
        /// of a started script never gets Start; Unity points references inside the copied
        /// hierarchy at the copies and starts each clone.
        /// </summary>
        internal Component Clone () => (Component) MemberwiseClone ();
    }

    public class MonoBehaviour : Component {
        internal bool started;

        // Finds the method by name, as Unity does for its messages.
        internal void Call (string methodName) {
            GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Transform : Component {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        public Vector3 position {
            // Parent rotation and scale are ignored here, unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void Rotate (Vector3 eulerAngles) {
            this.eulerAngles = this.eulerAngles + eulerAngles;
        }
    }

    public class Camera : Component {
        /// <summary>
        /// Any camera counts here; Unity's main is the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => (Camera) FindObjectsOfType (typeof (Camera)).FirstOrDefault ();

        // Orthographic, 60 pixels a world unit, turned about y only.
        public Vector3 ScreenToWorldPoint (Vector3 position) {
            var turn = transform.eulerAngles.y * Math.PI / 180;
            float sin = (float) Math.Sin (turn), cos = (float) Math.Cos (turn);
            var right = (position.x - Screen.width / 2) / 60f;
            return transform.position + new Vector3 (right * cos + position.z * sin, (position.y - Screen.height / 2) / 60f, position.z * cos - right * sin);
        }

        public Ray ScreenPointToRay (Vector3 position) {
            var origin = ScreenToWorldPoint (new Vector3 (position.x, position.y, 0));
            return new Ray (origin, ScreenToWorldPoint (new Vector3 (position.x, position.y, 1)) - origin);
        }
    }

    // A sphere of radius around its position.
    public class Collider : Component {
        public float radius;
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public void WakeUp () { }
    }

    public class Renderer : Component {
        public bool enabled = true;
        internal Color color = Color.white;
        public Material material => new Material { renderer = this };
    }

    public class Material {
        internal Renderer renderer;
        public Color color { get => renderer.color; set => renderer.color = value; }
    }

    // No sound device: a source only knows whether it plays.
    public class AudioSource : Component {
        public bool isPlaying { get; private set; }
        public void Play () { isPlaying = true; }
        public void Stop () { isPlaying = false; }
        public void PlayOneShot (AudioClip clip) { }
    }

    public class TextMesh : Component {
        public string text;
    }

    public class GUITexture : Component {
        public Color color;
        public Rect pixelInset;

        public bool HitTest (Vector3 screenPosition) {
            var inset = pixelInset;
            inset.x += transform.position.x * Screen.width;
            inset.y += transform.position.y * Screen.height;
            return inset.Contains (screenPosition.x, screenPosition.y);
        }
    }

    public class TextAsset : Object {
        public string text;
    }

    public class Texture : Object { }

    public class AudioClip : Object { }

    public class GUISkin : Object { }

    public class GUIStyle { }
}
