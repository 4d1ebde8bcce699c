// Stand-in for the Unity engine (UnityEngine): GameObject, its components, activation and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only RequireReceiver is defined, so every SendMessage here logs an error when no
    /// MonoBehaviour takes the message; Unity also offers DontRequireReceiver.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver = 0 }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_components = new List<Component>();
        [NonSerialized] internal Transform m_transform;
        [NonSerialized] internal bool m_activeSelf = true;
        [NonSerialized] internal bool m_dontDestroy;
        [NonSerialized] internal bool m_isAsset;
        [NonSerialized] internal bool m_building;

        /// <summary>
        /// Tag is a plain field that takes any string; Unity's tag setter throws when the tag is
        /// not defined.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is accepted, while Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, where Unity gives a plain Transform
            // until a RectTransform is added; AddComponent for either transform type just returns
            // this one.
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (inScene) EngineLoop.AddRoot(this);
        }

        public Transform transform { get { return m_transform; } }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed) return false;
                Transform t = m_transform;
                while (t != null)
                {
                    GameObject g = t.m_gameObject;
                    if (!g.m_activeSelf || g.m_building) return false;
                    if (t.m_parent == null) return !g.m_isAsset;
                    t = t.m_parent;
                }
                return true;
            }
        }

        [Obsolete("use activeSelf / SetActive")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            if (was) Lifecycle.Deactivate(this);
            m_activeSelf = value;
            if (!was && activeInHierarchy) Lifecycle.Activate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return m_transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            Cloner.InitSerializedFields(c);
            m_components.Add(c);
            if (activeInHierarchy) Lifecycle.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
                if (!c.m_destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            Component[] all = GetComponentsInChildren(type, includeInactive);
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            Component[] all = GetComponentsInChildren(typeof(T), includeInactive);
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)(object)all[i];
            return result;
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(this, type, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> list)
        {
            if (go.m_destroyed || (!includeInactive && !go.activeInHierarchy)) return;
            foreach (Component c in go.m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
            foreach (Transform child in go.m_transform.m_children.ToArray())
                CollectInChildren(child.m_gameObject, type, includeInactive, list);
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                if (!t.m_gameObject.activeInHierarchy) continue;
                Component c = t.m_gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in m_components.ToArray())
                if (!c.m_destroyed && c is MonoBehaviour && Lifecycle.CallMessage(c, methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Finds an active object by name, or by path ("/Canvas", "a/b").</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                bool rootOnly = name.StartsWith("/");
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in EngineLoop.Roots())
                {
                    if (root.name != first) continue;
                    Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                if (rootOnly) return null;
                foreach (GameObject root in EngineLoop.Roots())
                {
                    GameObject found = FindPathBelow(root.transform, path);
                    if (found != null) return found;
                }
                return null;
            }
            foreach (GameObject root in EngineLoop.Roots())
            {
                GameObject found = FindByName(root, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindPathBelow(Transform t, string path)
        {
            Transform hit = t.Find(path);
            if (hit != null && hit.gameObject.activeInHierarchy) return hit.gameObject;
            foreach (Transform child in t.m_children)
            {
                GameObject g = FindPathBelow(child, path);
                if (g != null) return g;
            }
            return null;
        }

        static GameObject FindByName(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.m_transform.m_children)
            {
                GameObject g = FindByName(child.m_gameObject, name);
                if (g != null) return g;
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            if (activeInHierarchy) Lifecycle.Deactivate(this);
            DestroyTree();
            if (m_transform.m_parent != null) m_transform.m_parent.m_children.Remove(m_transform);
            else EngineLoop.RemoveRoot(this);
        }

        void DestroyTree()
        {
            foreach (Transform child in m_transform.m_children.ToArray())
                child.m_gameObject.DestroyTree();
            foreach (Component c in m_components.ToArray())
            {
                if (c.m_awoken && !c.m_destroyed) Lifecycle.Call(c, "OnDestroy");
                c.m_destroyed = true;
                EngineLoop.Forget(c);
            }
            m_destroyed = true;
        }
    }
}
