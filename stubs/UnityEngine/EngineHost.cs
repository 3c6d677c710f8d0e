// Stand-in for the game engine: the engine's own loop, run by the host program (example/ and tests/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        /// <summary>
        /// Every frame advances time by this fixed 1/60 s (scaled by timeScale), whereas in Unity
        /// deltaTime follows the real time each frame took.
        /// </summary>
        public const float FrameStep = 1f / 60f;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int pendingLoad = -1;
        static bool building;
        // True while the frame's drawing is done, when WaitForEndOfFrame resumes.
        internal static bool endOfFrame;

        public static int ActiveSceneIndex { get; private set; } = -1;
        public static string ActiveSceneName { get; private set; } = "";

        // Forgets everything: objects (kept ones too), scenes, time, pending work and the peripherals' state.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            scenes.Clear();
            Collider.ResetTriggers();
            Rigidbody.moved.Clear();
            pendingLoad = ActiveSceneIndex = -1;
            ActiveSceneName = "";
            building = false;
            Time.timeExact = 0;
            Time.timeScale = 1f;
            Time.deltaTime = FrameStep;
            Time.frameCount = 0;
            ResetPeripherals();
        }

        public static void RegisterScene(int buildIndex, string name, Action build) { scenes[buildIndex] = (name, build); }

        internal static bool CheckScene(int buildIndex)
        {
            if (scenes.ContainsKey(buildIndex))
                return true;
            Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded because it has not been added to the build settings");
            return false;
        }

        // Loads at once: destroys every object not kept, runs the builder, then wakes the new components.
        public static void LoadScene(int buildIndex)
        {
            if (!CheckScene(buildIndex))
                return;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.kept && go.transform.parent == null)
                    DestroyNow(go);
            Sweep();
            ActiveSceneIndex = buildIndex;
            ActiveSceneName = scenes[buildIndex].name;
            building = true;
            try
            {
                scenes[buildIndex].build();
            }
            finally
            {
                building = false;
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                UpdateState(b);
        }

        // One frame: Starts, the host's press (as the engine handles a click), Updates, Invokes, coroutines, physics, destroys, end of frame, scene load, input.
        public static void Frame(Action press = null)
        {
            Time.frameCount++;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.timeExact += Time.deltaTime;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && b.live && !b.Dying)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine)
                        b.StartCoroutine(routine);
                }
            press?.Invoke();
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.live && !b.Dying)
                    Call(b, "Update");
            foreach (Invocation i in invokes.Where(i => i.due <= Time.timeExact + 1e-6).OrderBy(i => i.due).ToArray())
                if (invokes.Remove(i) && !i.target.Dying)
                    Call(i.target, i.method);
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && !c.owner.Dying && !c.endOfFrame && (c.waitFor != null ? c.waitFor.done : Time.frameCount > c.frame && Time.timeExact + 1e-6 >= c.until))
                    Step(c);
            // Physics and trigger checks run after Update and the due Invokes here, whereas Unity
            // steps physics and sends trigger messages before Update within a frame.
            Rigidbody.Simulate();
            Collider.CheckTriggers();
            foreach (Object o in toDestroy.ToArray())
                if (o is GameObject go)
                    DestroyNow(go);
                else if (o is Component c)
                    DestroyComponent(c);
            toDestroy.Clear();
            Sweep();
            endOfFrame = true;
            foreach (Coroutine c in coroutines.ToArray())
                if (c.endOfFrame && !c.done && !c.owner.Dying)
                    Step(c);
            endOfFrame = false;
            if (pendingLoad >= 0)
            {
                int i = pendingLoad;
                pendingLoad = -1;
                LoadScene(i);
            }
            EndFrameInput();
        }

        // Frames until that much unscaled time has passed.
        public static void RunSeconds(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / FrameStep - 0.001); n > 0; n--)
                Frame();
        }

        public static IEnumerable<GameObject> AllObjects() { return objects.Where(go => !go.destroyed).ToArray(); }

        // The first live object with that name, an active one if there is one.
        public static GameObject Find(string name)
        {
            GameObject[] found = objects.Where(go => !go.destroyed && go.name == name).ToArray();
            // An inactive object is returned when no active one has the name, unlike Unity's
            // GameObject.Find, which only ever returns active objects.
            return found.FirstOrDefault(go => go.activeInHierarchy) ?? found.FirstOrDefault();
        }

        // Brings every component of the object and its children in line with its active and enabled state.
        internal static void Refresh(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b)
                {
                    UpdateState(b);
                    if (!active)
                        StopCoroutines(b);
                }
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        // Awake at the first activation (deferred while a scene is built), then OnEnable/OnDisable as it turns live or not.
        internal static void UpdateState(MonoBehaviour b)
        {
            if (b.destroyed || (building && !b.awoken))
                return;
            if (!b.awoken && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            bool live = b.gameObject.activeInHierarchy && b.enabledFlag && !b.destroyed;
            if (live == b.live || !b.awoken)
                return;
            b.live = live;
            Call(b, live ? "OnEnable" : "OnDisable");
        }

        // Runs a coroutine to its next yield.
        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                string m = c.routine.GetType().Name;
                Report(c.owner, m.StartsWith("<") ? m.Substring(1, m.IndexOf('>') - 1) : m, e);
                return;
            }
            object y = c.routine.Current;
            c.frame = Time.frameCount;
            c.waitFor = y as Coroutine;
            c.endOfFrame = y is WaitForEndOfFrame;
            c.until = y is WaitForSeconds w ? Time.timeExact + w.seconds : 0;
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)b)
                    c.done = true;
        }

        // Calls a message on every live MonoBehaviour of the object.
        internal static void SendToObject(GameObject go, string method, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.live && !b.Dying)
                    Call(b, method, arg);
        }

        // Finds a method by name (private too, on the class and its bases) and calls it; a fault is printed.
        internal static object Call(MonoBehaviour b, string method, params object[] args)
        {
            var key = (b.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null)
                return null;
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Report(b, method, e.InnerException);
                return null;
            }
        }

        static void Report(MonoBehaviour b, string method, Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + b.GetType().Name + "." + method + ")");
        }

        // OnDisable, then OnDestroy, for the object and its children; then it is gone.
        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            go.MarkDying();
            foreach (Transform child in go.transform.children.ToArray())
                DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray())
                DestroyComponent(c);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            go.destroyed = go.transform.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed)
                return;
            if (c is MonoBehaviour b)
            {
                if (b.live)
                    Call(b, "OnDisable");
                if (b.awoken)
                    Call(b, "OnDestroy");
                StopCoroutines(b);
                invokes.RemoveAll(i => i.target == (object)b);
            }
            if (!(c is Transform))
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        static void Sweep()
        {
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(c => c.done);
        }
    }
}
