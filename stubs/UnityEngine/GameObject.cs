// Stand-in for the Unity engine: GameObject (components, active state, tag, layer, find, messages).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_Live;          // in a scene (not a loaded template)
        [NonSerialized] internal bool m_Notified;      // its behaviours were told it is active
        [NonSerialized] internal SceneData m_Scene;
        [NonSerialized] string m_Tag = "Untagged";
        [NonSerialized] int m_Layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, (Type[])null) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Live = Engine.s_TemplateMode == 0;
            m_Scene = SceneManager.s_Active;
            Transform t = new Transform();
            t.m_GameObject = this;
            m_Transform = t;
            m_Components.Add(t);
            if (m_Live) Engine.RegisterGameObject(this);
            if (components != null)
                foreach (Type type in components) AddComponent(type);
            Engine.Refresh(this);
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf) return false;
                Transform p = m_Transform.m_Parent;
                return p == null || p.m_GameObject.activeInHierarchy;
            }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.Refresh(this);
        }

        /// <summary>
        /// Any string is accepted as a tag here, and null becomes "Untagged". Unity throws a
        /// UnityException when the tag is not defined in the tag manager.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }

        /// <summary>
        /// Any integer is stored as the layer here. Unity logs an error and rejects a layer outside
        /// the range 0 to 31.
        /// </summary>
        public int layer { get { return m_Layer; } set { m_Layer = value; } }

        public bool CompareTag(string tag) { return m_Tag == tag; }

        public Scene scene
        {
            get
            {
                Transform r = m_Transform.root;
                return new Scene(m_Live ? r.m_GameObject.m_Scene : null);
            }
        }

        // ---- components ----
        public Component AddComponent(Type componentType)
        {
            return Engine.AddComponent(this, componentType, true);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
                if (Engine.TypeNameIs(c.GetType(), type)) return c;
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in m_Components)
                if (c is T t) results.Add(t);
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                Component c = GetComponent(type);
                if (c != null) return c;
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                Component c = child.m_GameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }

        void CollectInChildren<T>(Type type, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c)) list.Add((T)(object)c);
            foreach (Transform child in m_Transform.m_Children)
                child.m_GameObject.CollectInChildren(type, includeInactive, list);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(typeof(T), includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            CollectInChildren(typeof(T), includeInactive, results);
        }

        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

        public Component GetComponentInParent(Type type) { return GetComponentInParent(type, false); }

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
                Component c = t.m_GameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T), false); }
        public T GetComponentInParent<T>(bool includeInactive) { return (T)(object)GetComponentInParent(typeof(T), includeInactive); }

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            List<Component> list = new List<Component>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
                list.AddRange(t.m_GameObject.GetComponents(type));
            }
            return list.ToArray();
        }

        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            Component[] all = GetComponentsInParent(typeof(T), includeInactive);
            T[] r = new T[all.Length];
            for (int i = 0; i < all.Length; i++) r[i] = (T)(object)all[i];
            return r;
        }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Engine.SendMessageTo(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                received |= Engine.SendMessageTo(t.m_GameObject, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = Broadcast(methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        bool Broadcast(string methodName, object parameter)
        {
            if (m_Destroyed || !activeInHierarchy) return false;
            bool received = Engine.SendMessageTo(this, methodName, parameter);
            foreach (Transform c in m_Transform.m_Children.ToArray())
                received |= c.m_GameObject.Broadcast(methodName, parameter);
            return received;
        }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                string rest = slash < 0 ? null : path.Substring(slash + 1);
                foreach (GameObject go in Engine.LiveGameObjects())
                {
                    if (go.m_Transform.m_Parent != null || go.name != rootName || !go.activeInHierarchy) continue;
                    if (rest == null) return go;
                    Transform t = go.m_Transform.Find(rest);
                    if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                }
                return null;
            }
            foreach (GameObject go in Engine.LiveGameObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that no object carries gives null here, and FindGameObjectsWithTag gives an empty
        /// array. Unity throws a UnityException for a tag that is not defined in the tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.LiveGameObjects())
                if (go.m_Tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.LiveGameObjects())
                if (go.m_Tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
    }
}
