// Stand-in for the engine's player loop (not the engine): scenes, frames, messages, coroutines,
// Invoke and Destroy, plus the small host-facing part that the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float at;
            public int frame;
        }

        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<string> sounds = new List<string>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int pendingScene = -1;
        static bool building;
        internal static int frameCount;

        // Host-facing: what a run shows and counts.
        public static string sceneName { get; private set; }
        public static int errors { get; private set; }
        public static bool quit { get; internal set; }
        public static IEnumerable<GameObject> Objects => all.Where(g => g.activeInHierarchy).ToList();

        public static void Reset()
        {
            foreach (GameObject g in all)
                foreach (Object o in g.components.Append<Object>(g))
                    o.destroyed = true;
            all.Clear();
            kept.Clear();
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            sounds.Clear();
            scenes.Clear();
            pendingScene = -1;
            frameCount = 0;
            errors = 0;
            quit = false;
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.values.Clear();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        // The one-shot sounds started since the last call.
        public static List<string> TakeSounds()
        {
            var taken = sounds.ToList();
            sounds.Clear();
            return taken;
        }

        public static void LoadScene(int index)
        {
            pendingScene = -1;
            foreach (GameObject g in all.Where(g => g.transform.parent == null && !kept.Contains(g)).ToList())
                DestroyNow(g);
            building = true;
            sceneName = scenes[index].name;
            Call(scenes[index].build);
            building = false;
            foreach (GameObject g in all.ToList())
                WakeOne(g);
        }

        internal static void Request(int index) => pendingScene = index;
        internal static void Request(string name) => pendingScene = scenes.FindIndex(s => s.name == name);

        // One frame: 1/50 s scaled by timeScale.
        public static void Step()
        {
            frameCount++;
            // Every frame lasts exactly 0.02 s times timeScale, and FixedUpdate plus a 0.02 s
            // physics step run once per frame whenever timeScale is above zero. Unity measures
            // real frame time and runs FixedUpdate per fixed step of scaled time, so at timeScale
            // 0.5 physics here moves 0.02 s while game time moves only 0.01 s.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours(false))
            {
                b.started = true;
                Send(b, "Start", null);
            }
            if (Time.timeScale > 0f)
            {
                Broadcast("FixedUpdate");
                Physics.Step(0.02f);
            }
            Broadcast("Update");
            foreach (Routine r in routines.ToList())
                if (!r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (r.frame < frameCount && Due(r.at) && !Advance(r))
                    routines.Remove(r);
            foreach (var invoke in invokes.Where(i => Due(i.at)).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner.gameObject.activeInHierarchy)
                    Send(invoke.owner, invoke.method, null);
            }
            Broadcast("LateUpdate");
            foreach (var destroy in destroys.Where(d => Due(d.at)).ToList())
            {
                destroys.Remove(destroy);
                DestroyNow(destroy.obj);
            }
            Input.down.Clear();
            if (pendingScene >= 0)
                LoadScene(pendingScene);
        }

        static bool Due(float at) => Time.time + 0.0001f >= at;

        // Runs host or script code; an exception is written to the error output and counted.
        public static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                errors++;
                Console.Error.WriteLine((e is TargetInvocationException t ? t.InnerException : e).ToString());
            }
        }

        internal static bool Advance(Routine r)
        {
            bool running = false;
            Call(() => running = r.body.MoveNext());
            r.frame = frameCount;
            r.at = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            return running;
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                methods[(type, name)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
            return m;
        }

        internal static void Send(MonoBehaviour b, string message, object arg)
        {
            MethodInfo m = Find(b.GetType(), message);
            if (m != null)
                Call(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }));
        }

        // Physics messages go to the started scripts of one object.
        internal static void Send(GameObject g, string message, object arg)
        {
            if (g.activeInHierarchy)
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awake).ToList())
                    Send(b, message, arg);
        }

        // The components of type T on active objects.
        internal static List<T> Active<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        static List<MonoBehaviour> Behaviours(bool started) => Active<MonoBehaviour>().Where(b => b.awake && b.started == started).ToList();

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours(true))
                if (b.gameObject.activeInHierarchy && !b.destroyed)
                    Send(b, message, null);
        }

        // Awake for the active scripts of an object and its children, unless a scene is being built.
        internal static void Wake(GameObject g)
        {
            // Unity runs Awake as soon as a component is added to an active object. This stub
            // holds every Awake back while a scene's build runs and gives them all out afterwards.
            if (building || !g.activeInHierarchy)
                return;
            WakeOne(g);
            foreach (Transform child in g.transform.children.ToList())
                Wake(child.gameObject);
        }

        static void WakeOne(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awake).ToList())
                if (g.activeInHierarchy)
                {
                    b.awake = true;
                    Send(b, "Awake", null);
                }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)obj;
            foreach (Transform child in g.transform.children.ToList())
                DestroyNow(child.gameObject);
            foreach (Component comp in g.components)
                comp.destroyed = true;
            g.transform.SetParent(null, false);
            all.Remove(g);
            kept.Remove(g);
        }
    }
}
