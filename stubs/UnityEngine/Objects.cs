// Stand-in for the Unity engine: objects, components, scripts and transforms, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        static int count;
        [NonSerialized] internal int id = ++count;
        [NonSerialized] internal bool destroyed;
        public string name;

        // Unity's null: a destroyed object equals null.
        public static bool operator ==(Object a, Object b) {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => id;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Copy(original, position, rotation);
        public static void Destroy(Object obj) { if (obj is not null) Engine.destroys.Add(obj); }
        public static T FindObjectOfType<T>() => Engine.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class Component : Object {
        [NonSerialized] internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag => owner.tag;
        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component {
        bool on = true;
        public bool enabled {
            get => on;
            set {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour m && m.awoken && owner.activeInHierarchy) Engine.Call(m, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        [NonSerialized] internal bool awoken, started;
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Flags).Invoke(this, null));
        public void StartCoroutine(IEnumerator routine) => Engine.Begin(this, routine);
    }

    public class WaitForSeconds {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class GameObject : Object {
        internal List<Component> components = new List<Component>();
        bool self = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "GameObject") {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Engine.Add(this, new T());
        public T GetComponent<T>() {
            foreach (Component c in components) if (c is T mine) return mine;
            return default;
        }

        public bool activeSelf => self;
        public bool active => self;
        public bool activeInHierarchy => self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy) Engine.Switch(this, !was);
        }

        /// <summary>
        /// A name is matched whole here, while Unity's GameObject.Find also reads a name that
        /// contains a slash as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that no object carries gives an empty array in this stub, while Unity throws when
        /// the tag is not defined in its tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
    }

    // Rotations are about z only; a child moves, turns and scales with its parent.
    public class Transform : Component {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        [NonSerialized] Transform up_;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent {
            get => up_;
            set {
                Vector3 p = position; Quaternion r = rotation;
                up_?.children.Remove(this);
                up_ = value;
                up_?.children.Add(this);
                position = p; rotation = r;
            }
        }

        float Turn => (up_ is null ? 0 : up_.Turn) + localRotation.z;
        public Quaternion rotation {
            get => new Quaternion(Turn);
            set => localRotation = new Quaternion(value.z - (up_ is null ? 0 : up_.Turn));
        }
        /// <summary>
        /// The z scale is the object's own here, and the parents' z scale is not multiplied in as
        /// Unity's lossyScale does; position below likewise adds local z without scaling it.
        /// </summary>
        public Vector3 lossyScale => up_ is null ? localScale : new Vector3(localScale.x * up_.lossyScale.x, localScale.y * up_.lossyScale.y, localScale.z);
        public Vector3 position {
            get {
                if (up_ is null) return localPosition;
                Vector3 s = up_.lossyScale;
                Vector2 v = Vector2.Turned(new Vector2(localPosition.x * s.x, localPosition.y * s.y), up_.Turn);
                Vector3 o = up_.position;
                return new Vector3(o.x + v.x, o.y + v.y, o.z + localPosition.z);
            }
            set {
                if (up_ is null) { localPosition = value; return; }
                Vector3 o = up_.position, s = up_.lossyScale;
                Vector2 v = Vector2.Turned(new Vector2(value.x - o.x, value.y - o.y), -up_.Turn);
                localPosition = new Vector3(v.x / s.x, v.y / s.y, value.z - o.z);
            }
        }
        public Vector3 up => Vector2.Turned(new Vector2(0, 1), Turn);
        public void Rotate(float x, float y, float z) => localRotation = new Quaternion(localRotation.z + z);
    }
}
