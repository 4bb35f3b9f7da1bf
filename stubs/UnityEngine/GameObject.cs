// Stands in for the Unity engine: UnityEngine.GameObject (components, active state, Find, messages).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, placeholder, holder, dontDestroy, held, soundList;
        internal int depth;
        Transform tf;
        bool selfActive = true;
        string goName;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            goName = name ?? "";
            isAsset = asset;
            tf = new Transform();
            tf.go = this;
            components.Add(tf);
            if (!asset)
            {
                Engine.roots.Add(this);
            }
        }

        public Transform transform { get { return tf; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return selfActive; } }
        public bool active { get { return selfActive; } set { SetActive(value); } }
        public bool activeInHierarchy { get { return !destroyed && selfActive && (tf.parentT == null || tf.parentT.go.activeInHierarchy); } }

        internal override string GetName() { return goName; }
        internal override void SetName(string value) { goName = value ?? ""; }

        public void SetActive(bool value)
        {
            if (selfActive == value || destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            selfActive = value;
            if (was != activeInHierarchy)
            {
                SetTreeActive(this, !was);
            }
        }

        internal static void SetTreeActive(GameObject g, bool on)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (on) mb.Activate(); else mb.Deactivate(true);
                }
            }
            foreach (Transform child in g.tf.children.ToArray())
            {
                if (child.go.selfActive)
                {
                    SetTreeActive(child.go, on);
                }
            }
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (activeInHierarchy)
            {
                SetTreeActive(this, false);
            }
            DestroyTree(this);
            tf.Detach();
        }

        static void DestroyTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Engine.Forget(mb);
                    if (mb.awoken && !mb.destroyed)
                    {
                        Engine.Call(mb, "OnDestroy");
                    }
                }
                c.destroyed = true;
            }
            g.destroyed = true;
            foreach (Transform child in g.tf.children.ToArray())
            {
                DestroyTree(child.go);
            }
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.Deactivate(true);
                Engine.Forget(mb);
                if (mb.awoken)
                {
                    Engine.Call(mb, "OnDestroy");
                }
            }
            c.destroyed = true;
            components.Remove(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform))
            {
                return tf;
            }
            if (type == typeof(RectTransform))
            {
                if (!(tf is RectTransform))
                {
                    tf = tf.ReplaceWith(new RectTransform());
                    components[0] = tf;
                }
                return tf;
            }
            // Only the first type a RequireComponent names is added here; Unity adds each of the
            // up to three types it can name.
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (rc.m_Type0 != null && GetComponent(rc.m_Type0, false) == null)
                {
                    AddComponent(rc.m_Type0);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (placeholder)
            {
                Placeholder.Fill(c);
            }
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                mb.Activate();
            }
            return c;
        }

        public T GetComponent<T>() { return GetComponent(typeof(T), Adds(typeof(T))) is T t ? t : default(T); }

        // A lookup on a placeholder adds a missing component, but no AudioSource: art holds one only on a sound list's children.
        bool Adds(Type type)
        {
            return placeholder && (type != typeof(AudioSource) || (tf.parentT != null && tf.parentT.go.soundList));
        }

        internal Component GetComponent(string type)
        {
            Component c = components.FirstOrDefault(x => !x.destroyed && x.GetType().Name == type);
            Type t;
            if (c == null && placeholder && (t = Engine.FindType(type, typeof(Component))) != null)
            {
                c = GetComponent(t, Adds(t));
            }
            return c;
        }

        internal Component GetComponent(Type type, bool add)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            if (add && !destroyed && typeof(Component).IsAssignableFrom(type))
            {
                // The prefab's own script: a type named after the object that derives from the one asked for.
                Type own = Engine.FindType(goName.Replace("(Clone)", ""), type) ?? type;
                return own.IsAbstract || own.IsGenericTypeDefinition ? null : AddComponent(own);
            }
            return null;
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        internal Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                yield break;
            }
            yield return this;
            foreach (Transform child in tf.children.ToArray())
            {
                foreach (GameObject g in child.go.Tree(includeInactive))
                {
                    yield return g;
                }
            }
        }

        IEnumerable<GameObject> Ancestors()
        {
            for (Transform t = tf; t != null; t = t.parentT)
            {
                yield return t.go;
            }
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        // On a placeholder, a component that no object of the subtree has is made on a child named after its type.
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T found = Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
            if (found != null || !placeholder)
            {
                return found;
            }
            string n = typeof(T).Name;
            return (tf.Visible().FirstOrDefault(c => c.name == n)?.go ?? Placeholder.MakeChild(this, n)).GetComponent<T>();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }
        internal T GetComponentInParent<T>() { return Ancestors().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).FirstOrDefault(); }

        public static GameObject Find(string name) { return Find(name, false) ?? Find(name, true); }

        // With make, a missing part of the path below a placeholder is made, as transform.Find does (the host looks without).
        // With numbered (the host's paths), a segment "name#n" is the n-th active one of same-named siblings, counted from 1.
        internal static GameObject Find(string name, bool make, bool numbered = false)
        {
            string[] path = name.Trim('/').Split('/');
            int[] number = new int[path.Length];
            for (int i = 0; numbered && i < path.Length; i++)
            {
                int hash = path[i].LastIndexOf('#');
                if (hash > 0 && int.TryParse(path[i].Substring(hash + 1), out number[i]) && number[i] > 0)
                {
                    path[i] = path[i].Substring(0, hash);
                }
            }
            foreach (GameObject root in Engine.roots.ToArray())
            {
                foreach (GameObject g in root.Tree(false))
                {
                    if (g.holder || g.name != path[0] || (name.StartsWith("/") && g != root) || (number[0] > 0 && g.tf.Number() != number[0]))
                    {
                        continue;
                    }
                    Transform t = g.tf;
                    for (int i = 1; i < path.Length && t != null; i++)
                    {
                        Transform[] named = t.Visible().Where(c => c.go.name == path[i]).ToArray();
                        t = named.Where(c => c.go.activeInHierarchy).ElementAtOrDefault(Math.Max(number[i], 1) - 1)
                            ?? (make && named.Length == 0 && t.go.placeholder && !t.go.held ? Placeholder.MakeChild(t.go, path[i]).transform : null);
                    }
                    if (t != null)
                    {
                        return t.go;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Any tag is accepted here, and one that no active object carries gives an empty array,
        /// whereas Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.roots.ToArray().SelectMany(r => r.Tree(false)).Where(g => g.tag == tag).ToArray(); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        bool Deliver(string methodName, object value)
        {
            if (!activeInHierarchy)
            {
                return false;
            }
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                MethodInfo m;
                if (c is MonoBehaviour && !c.destroyed && (m = Engine.FindMethod(c.GetType(), methodName)) != null)
                {
                    found = true;
                    Engine.Invoke(c, m, value);
                }
            }
            return found;
        }
    }
}
