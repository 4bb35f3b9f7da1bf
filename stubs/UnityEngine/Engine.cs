// Stands in for the Unity engine: the player loop (frame clock, life cycle calls, coroutines, Invoke, Destroy) and its host API.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30;

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float at, rate;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, Type[]> types = new Dictionary<string, Type[]>();

        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string sceneName, Action buildRoots)
        {
            scenes[sceneName] = buildRoots;
        }

        // The host's parts of a prefab that the code picks by index or component (the rest stays blank): run on each placeholder made for that asset name.
        public static void RegisterPrefab(string name, Action<GameObject> shape)
        {
            prefabs[name] = shape;
        }

        public static void Post(Action action) { posted.Enqueue(action); }
        public static void PressKey(KeyCode key) { Input.Press(key); }
        public static IEnumerable<GameObject> Roots() { return roots.Where(g => !g.destroyed).ToArray(); }
        public static IEnumerable<Transform> Children(Transform t) { return t.Visible(); }
        public static GameObject Find(string path) { return GameObject.Find(path, false, true); }
        public static int Number(Transform t) { return t.Number(); }
        public static void PressPointer(Vector3 at) { Input.PressPointer(at); }

        // An object that the host builds as blank art: children, components and serialized fields are made on demand.
        public static GameObject Blank(string name, Transform parent)
        {
            var g = new GameObject(name) { placeholder = true };
            g.transform.SetParent(parent, false);
            return g;
        }

        // Art that holds these children of a placeholder and no other: a Find of another child there gives null.
        public static void Hold(Transform parent, params string[] children)
        {
            foreach (string name in children)
            {
                parent.Find(name);
            }
            parent.go.held = true;
        }

        // A sound list's art: each of its children is a sound object carrying an AudioSource (a lookup elsewhere adds none).
        public static void SoundList(GameObject list)
        {
            list.soundList = true;
        }

        public static void Run(float seconds)
        {
            // Run counts whole frames of FrameTime: Run(1) gives ceil(30 - 0.001) = 30 calls to
            // Step, and the 0.001 keeps a float quotient just above a whole number from adding a
            // frame.
            int frames = (int)Math.Ceiling(seconds / FrameTime - 0.001);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            while (posted.TryDequeue(out Action a))
            {
                Safe(a);
            }
            MonoBehaviour[] snap = behaviours.ToArray();
            while (Time.NextFixedStep())
            {
                Each(snap, "FixedUpdate");
                RunRoutines(2);
            }
            Time.EndFixed();
            // Start runs here, after this frame's fixed steps, and Each skips scripts that have
            // not started, so a new script misses FixedUpdate in its first frame; Unity calls
            // Start before the first FixedUpdate.
            foreach (MonoBehaviour mb in snap)
            {
                // A script destroyed in the frame it was made never starts (its Destroy is due at this frame's end).
                if (mb.onEnabled && !mb.started && !mb.destroyed && !destroys.Any(d => (d.Key == mb || d.Key == mb.gameObject) && Time.Reached(d.Value)))
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e)
                    {
                        StartRoutine(mb, e, "Start");
                    }
                }
            }
            Each(snap, "Update");
            RunInvokes();
            RunRoutines(0);
            Each(snap, "LateUpdate");
            for (int i = 0; i < destroys.Count; i++)
            {
                if (Time.Reached(destroys[i].Value))
                {
                    Object o = destroys[i].Key;
                    destroys.RemoveAt(i--);
                    if (Object.Alive(o))
                    {
                        o.DestroyNow();
                    }
                }
            }
            SceneManagement.SceneManager.EndOfFrame();
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void Each(MonoBehaviour[] snap, string method)
        {
            foreach (MonoBehaviour mb in snap)
            {
                if (mb.onEnabled && mb.started && !mb.destroyed)
                {
                    Call(mb, method);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void Forget(MonoBehaviour mb)
        {
            StopRoutines(mb, c => true);
            CancelInvokes(mb, null);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.destroyed || owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, method);
            routines.Add(c);
            c.Advance();
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in routines)
            {
                if (c.owner == (object)owner && match(c))
                {
                    c.done = true;
                }
            }
        }

        static void RunRoutines(int phase)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (!c.done && c.Ready(phase))
                {
                    c.Advance();
                }
            }
            routines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method) { invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method)); }
        internal static bool IsInvoking(MonoBehaviour owner, string method) { return invokes.Any(e => e.owner == (object)owner && (method == null || e.method == method)); }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!Time.Reached(e.at) || !invokes.Contains(e))
                {
                    continue;
                }
                if (e.rate > 0f)
                {
                    e.at += e.rate;
                }
                else
                {
                    invokes.Remove(e);
                }
                if (e.owner.destroyed)
                {
                    invokes.Remove(e);
                    continue;
                }
                MethodInfo m = FindMethod(e.owner.GetType(), e.method);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                Invoke(e.owner, m, null);
            }
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            IEnumerable<GameObject> all = roots.ToArray().SelectMany(r => r.Tree(false));
            return type == typeof(GameObject) ? all : all.SelectMany(g => g.GetComponents(type)).Cast<Object>();
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static object Call(object target, string method)
        {
            MethodInfo m = FindMethod(target.GetType(), method);
            return m == null || m.GetParameters().Length != 0 ? null : Invoke(target, m, null);
        }

        internal static object Invoke(object target, MethodInfo m, object arg)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static void Safe(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // The game's (then the plug-ins', then the engine's) type of that name deriving from baseType: namespace SOLMEREN.* first, then global.
        internal static Type FindType(string name, Type baseType)
        {
            if (!types.TryGetValue(name, out Type[] found))
            {
                foreach (string an in new[] { "Assembly-CSharp", "Plugins" })
                {
                    try
                    {
                        Assembly.Load(an);
                    }
                    catch (Exception)
                    {
                    }
                }
                found = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a.GetName().Name == "Assembly-CSharp" || a.GetName().Name == "Plugins" || a == typeof(Engine).Assembly)
                    .OrderBy(a => a.GetName().Name == "Assembly-CSharp" ? 0 : a.GetName().Name == "Plugins" ? 1 : 2)
                    .SelectMany(a => Loadable(a).Where(t => (t.Name == name || t.FullName == name) && typeof(Object).IsAssignableFrom(t))
                        .OrderBy(t => (t.Namespace ?? "").StartsWith("SOLMEREN") ? 0 : t.Namespace == null ? 1 : 2)).ToArray();
                types[name] = found;
            }
            return found.FirstOrDefault(t => baseType.IsAssignableFrom(t));
        }

        static Type[] Loadable(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }
    }
}
