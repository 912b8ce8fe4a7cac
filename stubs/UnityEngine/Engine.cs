// Stand-in for the Unity engine: the frame loop, script callbacks, coroutines, copies, destroys and scenes that
// the host drives; and Time, Screen, Input, PlayerPrefs, Debug, Random and Mathf.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class Engine {
        public const float dt = 1f / 60;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<(MonoBehaviour owner, IEnumerator it, int frame, float until)> routines = new List<(MonoBehaviour, IEnumerator, int, float)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static int frame, pending = -1;
        static bool loading;
        static string lastError;

        public static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy);

        internal static Component Add(GameObject g, Component c) {
            c.owner = g;
            g.components.Add(c);
            if (!loading && c is MonoBehaviour && g.activeInHierarchy) Wake(c);
            return c;
        }

        static void Wake(Component c) {
            if (c is not MonoBehaviour m || m.destroyed) return;
            if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
            if (m.enabled) Call(m, "OnEnable");
        }

        // The object has turned active or inactive in the hierarchy: Awake / OnEnable or OnDisable on it and its children.
        internal static void Switch(GameObject g, bool on) {
            if (loading) return;
            foreach (Component c in g.components.ToList())
                if (on) Wake(c);
                else if (c is MonoBehaviour m && m.awoken && m.enabled) Call(m, "OnDisable");
            foreach (Transform t in g.transform.children.ToList())
                if (t.gameObject.activeSelf) Switch(t.gameObject, on);
        }

        // Calls a callback that the script declares, private ones included; an exception is printed and the frame goes on.
        internal static void Call(MonoBehaviour m, string name, object arg = null) {
            Type type = m.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method)) methods[(type, name)] = method = type.GetMethod(name, Flags);
            if (method == null) return;
            try { method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Error(e.InnerException); }
        }

        internal static void Message(GameObject g, string name, object arg) {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                if (m.awoken && !m.destroyed) Call(m, name, arg);
        }

        static void Error(Exception e) {
            string text = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault();
            // A message equal to the last one printed is skipped, and only the first stack line is
            // shown; Unity logs every exception with its full trace.
            if (text != lastError) Console.Error.WriteLine(lastError = text);
        }

        internal static void Begin(MonoBehaviour owner, IEnumerator it) {
            var r = (owner, it, 0, 0f);
            if (Advance(ref r)) routines.Add(r);
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that much scaled time.
        static bool Advance(ref (MonoBehaviour owner, IEnumerator it, int frame, float until) r) {
            try { if (!r.it.MoveNext()) return false; }
            catch (Exception e) { Error(e); return false; }
            r.frame = frame + 1;
            // Only WaitForSeconds is waited for in time. Any other yielded value, such as a
            // Coroutine or an AsyncOperation, resumes after one frame here, whereas Unity waits
            // for it to finish.
            r.until = r.it.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        // Copies the object with its components and children; references to its own parts point at the copy's.
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation) {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool was = loading;
            loading = true;
            GameObject copy = Tree(original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from) Fields(from, (Component)pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            loading = was;
            if (copy.activeInHierarchy) Switch(copy, true);
            return copy;
        }

        static GameObject Tree(GameObject from, Transform parent, Dictionary<Object, Object> map) {
            var g = new GameObject(parent is null ? from.name + "(Clone)" : from.name) { tag = from.tag, layer = from.layer };
            g.SetActive(from.activeSelf);
            map[from] = g;
            map[from.transform] = g.transform;
            g.transform.parent = parent;
            foreach (Component c in from.components.Skip(1)) map[c] = Add(g, (Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform t in from.transform.children) Tree(t.gameObject, g.transform, map);
            return g;
        }

        // Engine state is copied whole; a script's public fields are copied and its private ones start as in a new instance.
        static void Fields(Component from, Component to, Dictionary<Object, Object> map) {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && (f.IsPublic || t.Assembly == typeof(Engine).Assembly))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map) {
            if (value is Object o) return map.TryGetValue(o, out Object mine) ? mine : o;
            if (value is not Array a) return value;
            var copy = (Array)a.Clone();
            for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
            return copy;
        }

        // One frame: physics, Start of new scripts, Update, coroutines, OnGUI, then destroys and a scene load.
        public static void Frame() {
            // Every frame lasts exactly 1/60 second before timeScale, and FixedUpdate and
            // LateUpdate are not called; Unity measures frame time and calls both.
            frame++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;
            Physics2D.Step();
            foreach (MonoBehaviour m in Scripts()) if (!m.started) { m.started = true; Call(m, "Start"); }
            foreach (MonoBehaviour m in Scripts()) if (m.started) Call(m, "Update");
            var waiting = routines;
            routines = new List<(MonoBehaviour, IEnumerator, int, float)>();
            foreach (var r in waiting) {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) continue;
                var next = r;
                if (frame < r.frame || Time.time < r.until || Advance(ref next)) routines.Add(next);
            }
            GUI.labels.Clear();
            foreach (MonoBehaviour m in Scripts()) Call(m, "OnGUI");
            foreach (Object o in destroys.ToList()) Destroyed(o);
            destroys.Clear();
            foreach (AsyncOperation op in loads.ToList()) {
                // Progress climbs by 0.225 per frame up to 0.9, and the scene opens on the frame
                // after that, whatever its size; Unity's progress follows the real load.
                if (op.progress >= 0.9f) pending = op.scene;
                op.progress = Math.Min(0.9f, op.progress + 0.225f);
            }
            if (pending >= 0) Open(pending);
        }

        public static void Run(float seconds) {
            for (int i = (int)Math.Round(seconds / dt); i > 0; i--) Frame();
        }

        static IEnumerable<MonoBehaviour> Scripts() =>
            Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()
                .Where(m => m.awoken && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy);

        static void Destroyed(Object o) {
            if (o.destroyed) return;
            o.destroyed = true;
            if (o is Component c) { c.gameObject.components.Remove(c); return; }
            var g = (GameObject)o;
            objects.Remove(g);
            foreach (Component part in g.components) part.destroyed = true;
            foreach (Transform t in g.transform.children.ToList()) Destroyed(t.gameObject);
            g.transform.parent?.children.Remove(g.transform);
        }

        // Replaces the scene's objects by the registered scene's, then wakes what is active.
        public static void Open(int index) {
            foreach (GameObject g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); destroys.Clear(); routines.Clear(); Physics2D.touching.Clear();
            foreach (AsyncOperation op in loads) op.isDone = op.scene == index;
            loads.Clear();
            pending = -1;
            loading = true;
            SceneManager.scenes[index].build();
            loading = false;
            foreach (GameObject g in objects.ToList()) if (g.transform.parent is null && g.activeSelf) Switch(g, true);
        }
    }

    public static class Time {
        public static float deltaTime, unscaledDeltaTime, time, unscaledTime, timeScale = 1;
    }

    public static class Screen {
        public static int width, height;
    }

    public struct Touch {
        public Vector2 position;
    }

    public static class Input {
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
    }

    public static class PlayerPrefs {
        /// <summary>
        /// Values live only in memory for this run; Unity keeps PlayerPrefs between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Random {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
        /// <summary>
        /// b itself is never returned, while Unity's float Range includes its max. Likewise value
        /// stays below 1, where Unity's can be 1.
        /// </summary>
        public static float Range(float a, float b) => a + (float)random.NextDouble() * (b - a);
        public static float value => (float)random.NextDouble();
    }

    public static class Mathf {
        public static float Round(float f) => (float)Math.Round(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }
}
