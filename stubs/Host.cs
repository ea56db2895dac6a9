// Stand-in for the engine's player loop and its host side: the start in example/ registers the scenes and
// assets, sets the input and runs frames through this class; the engine classes in this folder keep their
// state here. Messages (Awake, Start, Update, OnMouseDown ...) are called by name, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static Action<string> log = Console.WriteLine;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string activeScene;
        public static bool quit;

        // Input, set by the start: keys and buttons pressed this frame, buttons held, axes, the pointer.
        public static readonly HashSet<string> keys = new HashSet<string>();
        public static readonly bool[] buttons = new bool[3], buttonsDown = new bool[3];
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static GameObject pointer;

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string path, Object asset)> assets = new List<(string, Object)>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        private static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        private static readonly List<Component> pending = new List<Component>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string nextScene;
        internal static int batch, frame;
        internal static double time;
        internal static float deltaTime;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double due;
        }

        public static IEnumerable<GameObject> Live => objects.Where(g => g.IsLive);

        /// <summary>Makes a prefab or other asset loadable by path; a GameObject must be registered before
        /// components are added, so that they stay asleep as in a prefab.</summary>
        public static void AddAsset(string path, Object asset)
        {
            if (asset is GameObject g) g.isAsset = true;
            assets.Add((path, asset));
        }

        /// <summary>Drops every object and timer and forgets the loaded PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Remove(g);
            assets.Clear();
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            operations.Clear();
            pending.Clear();
            keys.Clear();
            axes.Clear();
            nextScene = null;
            pointer = null;
            quit = false;
            batch = 0;
            time = 0;
            PlayerPrefs.Reload();
        }

        /// <summary>Drops every object not kept by DontDestroyOnLoad and lays out the scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject g in objects.ToList())
                if (!g.isAsset && g.transform.parent == null && !g.kept) Remove(g);
            activeScene = name;
            batch++;
            scenes[name]();
            EndBatch();
        }

        /// <summary>Runs one frame: Start where due, Update, invokes, coroutines, destroys, scene loads.</summary>
        public static void Step(float dt)
        {
            deltaTime = dt;
            time += dt;
            frame++;
            List<Component> live = Live.SelectMany(g => g.components).ToList();
            foreach (Component c in live.Where(Runs).ToList())
            {
                if (!c.started)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            }
            foreach (Component c in live.Where(c => c.started && Runs(c)).ToList()) Send(c, "Update");

            foreach (var call in invokes.Where(i => i.due <= time + 1e-6).ToList())
            {
                invokes.Remove(call);
                if (call.owner) Send(call.owner, call.method);
            }

            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (routine.frame < frame && routine.due <= time + 1e-6) Advance(routine);
            }

            foreach (var d in destroys.Where(d => d.due <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                Remove(d.obj);
            }

            foreach (AsyncOperation operation in operations.ToList())
            {
                if (operation.progress < 0.9f) operation.progress = Mathf.Min(0.9f, operation.progress + 0.3f);
                else if (operation.allowSceneActivation)
                {
                    operations.Remove(operation);
                    LoadScene(operation.scene);
                    operation.progress = 1;
                    operation.isDone = true;
                }
            }
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                LoadScene(name);
            }

            keys.Clear();
            Array.Clear(buttonsDown);
        }

        private static bool Runs(Component c) => !c.destroyed && c.gameObject.IsLive && (!(c is Behaviour b) || b.enabled);

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        private static void Advance(Routine routine)
        {
            bool more = false;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                log("Exception: " + e);
            }
            if (!more) routines.Remove(routine);
            routine.frame = frame;
            routine.due = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        internal static void EndBatch()
        {
            if (--batch > 0) return;
            List<Component> woken = pending.ToList();
            pending.Clear();
            foreach (Component c in woken) Wake(c);
        }

        /// <summary>Awake once and OnEnable, for a component whose object is live; inside a scene load or an
        /// Instantiate this waits until all is laid out.</summary>
        internal static void Wake(Component c)
        {
            if (batch > 0)
            {
                if (!pending.Contains(c)) pending.Add(c);
                return;
            }
            if (c.destroyed || !c.gameObject.IsLive) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
        }

        /// <summary>Calls a message method by name; an exception is printed and play goes on, as in the engine.</summary>
        internal static object Send(Component c, string method, object value = null)
        {
            if (!methods.TryGetValue((c.GetType(), method), out MethodInfo m))
                methods[(c.GetType(), method)] = m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                log("Exception: " + e.InnerException);
                return null;
            }
        }

        internal static void Remove(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform) Remove(child.gameObject);
                foreach (Component component in g.components) component.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
        }
    }
}
