// A stand-in for the Unity engine: the player loop. Not Unity API; the start program and the tests
// use it to register and load scenes, run frames and reset the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float time; public float rate; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Object> looseObjects = new List<Object>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int suspend;
        static string pendingScene;

        /// <summary>Where Debug.Log lines go.</summary>
        public static Action<string> Log = Console.WriteLine;
        /// <summary>Exceptions thrown by callbacks, logged and passed over as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string ResourcesFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static string OpenedURL { get; internal set; }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        /// <summary>What the scene's Resources folder holds that is not a file: prefabs and ScriptableObjects.</summary>
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }
        /// <summary>Makes a GameObject a prefab asset: outside the scene, no callbacks, not found; Instantiate gives live copies.</summary>
        public static GameObject MakeAsset(GameObject go) { go.isAsset = true; return go; }

        public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.InAsset).ToList(); }

        public static void LoadScene(string name)
        {
            foreach (var go in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
            SceneName = name;
            var build = scenes[name];
            suspend++;
            try { build(); }
            finally { suspend--; }
            foreach (var go in SceneObjects().ToList())
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Refresh(mb);
        }
        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>One frame of the player loop: Start, Update, Invoke, coroutines, LateUpdate, physics, destroys.</summary>
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            RunStarts();
            foreach (var mb in behaviours.ToList()) if (mb.live && mb.started && !mb.destroyed) Call(mb, "Update", null, false);
            RunInvokes();
            RunCoroutines();
            foreach (var mb in behaviours.ToList()) if (mb.live && mb.started && !mb.destroyed) Call(mb, "LateUpdate", null, false);
            // Physics2D.Step gets the frame's scaled delta once per frame, after LateUpdate, while
            // Unity steps physics in fixedDeltaTime steps before Update.
            Physics2D.Step(Time.deltaTime);
            RunDestroys();
            Input.EndFrame();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        /// <summary>Forgets every object, scene, resource and timer; PlayerPrefs reload from their folder.</summary>
        public static void Reset()
        {
            objects.Clear(); behaviours.Clear(); looseObjects.Clear(); invokes.Clear(); coroutines.Clear();
            destroyQueue.Clear(); pendingStart.Clear(); scenes.Clear(); resources.Clear(); Errors.Clear();
            suspend = 0; pendingScene = null; SceneName = null; QuitRequested = false; OpenedURL = null;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); Physics2D.Reset();
            Application.platform = RuntimePlatform.WindowsPlayer;
            Application.systemLanguage = Application.MachineLanguage();
            Random.InitState(1);
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToList();
                pendingStart.Clear();
                foreach (var mb in list)
                    if (!mb.destroyed && mb.live && !mb.started) { mb.started = true; Call(mb, "Start"); }
            }
        }

        /// <summary>Brings a behaviour's Awake, OnEnable and OnDisable up to date with its object's state.</summary>
        internal static void Refresh(MonoBehaviour mb)
        {
            if (suspend > 0 || mb.destroyed || mb.go == null || mb.go.destroyed || mb.go.InAsset) return;
            bool active = mb.go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed) return;
                active = mb.go.activeInHierarchy;
            }
            bool on = active && mb.isEnabled;
            if (on && !mb.live)
            {
                mb.live = true;
                Call(mb, "OnEnable");
                if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
            }
            else if (!on && mb.live)
            {
                mb.live = false;
                Call(mb, "OnDisable");
            }
            if (!mb.go.activeInHierarchy) foreach (var co in coroutines) if (co.owner == (object)mb) co.done = true;
        }

        internal static void Wake(GameObject root)
        {
            if (suspend > 0) return;
            foreach (var mb in root.GetComponentsInChildren<MonoBehaviour>(true)) Refresh(mb);
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            methods[key] = m;
            return m;
        }

        internal static bool Call(MonoBehaviour mb, string name) { return Call(mb, name, null, false); }
        internal static bool Call(MonoBehaviour mb, string name, object arg) { return Call(mb, name, arg, true); }
        static bool Call(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            MethodInfo m = Find(mb.GetType(), name, withArg ? 1 : 0);
            if (m == null && withArg) { m = Find(mb.GetType(), name, 0); withArg = false; }
            if (m == null) return false;
            try { m.Invoke(mb, withArg ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
            return true;
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            var frame = new System.Diagnostics.StackTrace(e, true).GetFrames()?.FirstOrDefault(f => f.GetMethod() != null);
            Log(e.GetType().Name + ": " + e.Message + (frame == null ? "" : " at " + frame.GetMethod().DeclaringType?.Name + "." + frame.GetMethod().Name));
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            if (Find(mb.GetType(), method, 0) == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called."); return; }
            invokes.Add(new Invocation { owner = mb, method = method, time = Time.time + time, rate = rate });
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (inv.rate > 0) inv.time += inv.rate; else invokes.Remove(inv);
                Call(inv.owner, inv.method);
            }
        }

        internal static void Step(Coroutine co)
        {
            co.stepFrame = Time.frameCount;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.wait is WaitForSeconds) return Time.time >= co.waitUntil;
            if (co.wait is Coroutine other) return other.done;
            return co.stepFrame < Time.frameCount;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.stepFrame < Time.frameCount && Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void QueueDestroy(Object obj, float delay = 0) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        static void RunDestroys()
        {
            var due = destroyQueue.Where(d => d.Value <= Time.time).ToList();
            destroyQueue.RemoveAll(d => d.Value <= Time.time);
            foreach (var d in due) if (!d.Key.destroyed) DestroyNow(d.Key);
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                var mbs = go.GetComponentsInChildren<MonoBehaviour>(true);
                foreach (var mb in mbs) if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
                foreach (var mb in mbs) if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.transform.parentT = null;
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                    Forget(mb);
                }
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) { c.destroyed = true; if (c is MonoBehaviour mb) Forget(mb); }
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        static void Forget(MonoBehaviour mb)
        {
            invokes.RemoveAll(i => i.owner == (object)mb);
            foreach (var co in coroutines) if (co.owner == (object)mb) co.done = true;
        }
    }
}
