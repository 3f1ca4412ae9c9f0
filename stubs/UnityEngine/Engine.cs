// Stand-in for the game engine's player loop (UnityEngine): the host-facing entry that registers and
// loads scenes, runs frames, wakes objects, sends messages, runs coroutines and invokes, clones
// objects and destroys them. A plain stand-in, not the engine: no rendering, no real physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame advances time by exactly 0.02 s, scaled by Time.timeScale. In Unity,
        /// deltaTime follows the real length of each frame.
        /// </summary>
        public const float Frame = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static string pendingScene;
        public static int FrameCount { get; private set; }
        public static string ActiveScene { get; private set; }
        public static IReadOnlyList<GameObject> SceneObjects => objects;

        internal class Routine { public MonoBehaviour owner; public IEnumerator routine; public object wait; public float due; public int frame; public Coroutine handle = new Coroutine(); }
        internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        /// <summary>Builds objects the way a scene load does: they wake in creation order once the builder returns.</summary>
        public static void Build(Action builder)
        {
            int start = objects.Count;
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (var go in objects.Skip(start).ToList()) WakeObject(go);
        }

        /// <summary>Takes a built tree out of the scene: it never wakes and only serves as an original to clone.</summary>
        public static GameObject MakePrefab(GameObject root)
        {
            foreach (var t in root.transform.Tree()) { t.gameObject.prefab = true; objects.Remove(t.gameObject); }
            return root;
        }

        public static void LoadScene(string name)
        {
            foreach (var go in objects.Where(g => g.transform.parent is null && !g.kept).ToList()) DestroyTree(go);
            ActiveScene = name;
            Build(scenes[name]);
        }

        internal static void RequestScene(string name) => pendingScene = name;

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / Frame); i < n; i++) RunFrame();
        }

        public static void RunFrame()
        {
            FrameCount++;
            Time.unscaledDeltaTime = Frame;
            Time.deltaTime = Frame * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var mb in Behaviours().Where(b => b.on && !b.started)) { mb.started = true; Send(mb, "Start"); }
            Physics.Step();
            foreach (var mb in Behaviours().Where(b => b.started)) if (mb.on && !mb.destroyed) Send(mb, "Update");
            foreach (var inv in invokes.ToList())
            {
                if (inv.owner.destroyed) invokes.Remove(inv);
                else if (Time.time >= inv.due - 1e-4f) { invokes.Remove(inv); Send(inv.owner, inv.method); }
            }
            foreach (var r in routines.ToList())
            {
                if (!routines.Contains(r) || r.frame == FrameCount) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (Ready(r)) Step(r);
            }
            foreach (var o in toDestroy.ToList())
            {
                if (o is GameObject g) DestroyTree(g);
                else if (o is Component c && !c.destroyed) { TurnOff(c); c.destroyed = true; c.go.components.Remove(c); }
            }
            toDestroy.Clear();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        /// <summary>Forgets everything, as a restart of the program does.</summary>
        public static void Reset()
        {
            foreach (var go in objects) foreach (var t in go.transform.Tree()) MarkDestroyed(t.gameObject);
            objects.Clear(); routines.Clear(); invokes.Clear(); toDestroy.Clear(); scenes.Clear();
            pendingScene = null; ActiveScene = null; FrameCount = 0;
            Time.timeScale = 1; Time.time = 0;
            Resources.Reset();
            Physics.Reset();
            MIBEVO_Show.Reset();
            GM_Notifications.instance = new GM_Notifications();
            AppAdvisory.VSRATE.RateUsManager.self = new AppAdvisory.VSRATE.RateUsManager();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void QueueDestroy(Object o) { if (o != null) toDestroy.Add(o); }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            var tree = go.transform.Tree().Select(t => t.gameObject).ToList();
            foreach (var g in tree) foreach (var c in g.components.ToList()) TurnOff(c);
            go.transform.parent?.children.Remove(go.transform);
            foreach (var g in tree) { MarkDestroyed(g); objects.Remove(g); }
        }

        static void TurnOff(Component c)
        {
            if (c is MonoBehaviour mb && mb.on) { mb.on = false; Send(mb, "OnDisable"); }
        }

        /// <summary>Wakes, enables or disables every object of a tree after a change of activity.</summary>
        internal static void Refresh(GameObject root)
        {
            if (building || root.prefab) return;
            foreach (var t in root.transform.Tree()) WakeObject(t.gameObject);
        }

        static void WakeObject(GameObject go)
        {
            if (go.prefab || go.destroyed) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                bool active = go.activeInHierarchy;
                if (active && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                bool should = go.activeInHierarchy && mb.enabled && !mb.destroyed;
                if (should && !mb.on) { mb.on = true; Send(mb, "OnEnable"); }
                else if (!should && mb.on)
                {
                    mb.on = false;
                    Send(mb, "OnDisable");
                    if (!go.activeInHierarchy) mb.StopAllCoroutines();
                }
            }
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return messages[(type, name)] = m;
        }

        /// <summary>Calls a message if the behaviour has it; an exception is logged and the frame goes on, as in the engine.</summary>
        internal static object Send(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMessage(mb.GetType(), name);
            if (m == null || m.GetParameters().Length != args.Length) return null;
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                // This stub logs a plain message and returns null, while Unity reports the
                // inactive object as an error.
                Debug.Log("Coroutine couldn't be started because " + owner.name + " is inactive");
                return null;
            }
            var r = new Routine { owner = owner, routine = routine };
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        static bool Ready(Routine r) => r.wait switch
        {
            WaitForSeconds _ => Time.time >= r.due - 1e-4f,
            WaitUntil u => u.predicate(),
            Coroutine c => c.done,
            _ => true
        };

        static void Step(Routine r)
        {
            r.frame = FrameCount;
            bool more;
            try { more = r.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { routines.Remove(r); r.handle.done = true; return; }
            r.wait = r.routine.Current;
            if (r.wait is WaitForSeconds w) r.due = Time.time + w.seconds;
        }

        /// <summary>Clones a tree with its components' fields; references into the tree point at the clone's parts.</summary>
        internal static T Clone<T>(T original, Transform parent, bool wake = true) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject root;
            try
            {
                root = CloneObject(src, map);
                root.name = src.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            finally { building = wasBuilding; }
            if (wake) Refresh(root);
            return (T)map[original];
        }

        static GameObject CloneObject(GameObject s, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { active = s.active };
            map[s] = g;
            map[s.transform] = g.transform;
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localRotation = s.transform.localRotation;
            g.transform.localScale = s.transform.localScale;
            foreach (var c in s.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in s.transform) CloneObject(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || !(engineType || f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
            if (src is Behaviour b) ((Behaviour)dst)._enabled = b._enabled;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                // UnityEvent fields get a fresh, empty instance in the clone, unlike Unity's
                // Instantiate, which copies their persistent listeners.
                case UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in l) list.Add(Remap(item, map));
                    return list;
                // Values of other types, including instances of [Serializable] classes, stay
                // shared by reference between the original and the clone in this stub. Unity's
                // Instantiate gives the clone its own copies.
                default: return v;
            }
        }
    }
}
