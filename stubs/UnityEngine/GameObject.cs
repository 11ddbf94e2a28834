// Stand-in for UnityEngine.GameObject: components, activation with OnEnable/OnDisable, hierarchy search.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool keepOnLoad;
        private bool m_ActiveSelf = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            EngineLoop.Register(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || destroyed) return false;
                Transform parent = transform.parent;
                return parent == null ? !isAsset : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (!EngineLoop.Building && was != activeInHierarchy) Messages.HierarchyActiveChanged(this, !was);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        private void Attach(Component c)
        {
            c.go = this;
            if (c is Transform t)
            {
                Transform old = transform;
                transform = t;
                if (old != null)
                {
                    t.CopyFrom(old);
                    components[components.IndexOf(old)] = t;
                    old.destroyed = true;
                    return;
                }
            }
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type) && transform.GetType() == type) return transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy && !EngineLoop.Building) Messages.Added(c);
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (activeInHierarchy) Messages.Removed(c);
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyTree()
        {
            if (activeInHierarchy)
            {
                foreach (GameObject go in transform.Tree().Select(t => t.gameObject).Where(g => g.activeInHierarchy).Reverse().ToList())
                {
                    foreach (Component c in go.components.ToList()) Messages.Removed(c);
                }
            }
            transform.SetParent(null, true);
            foreach (Transform t in transform.Tree().ToList())
            {
                foreach (Component c in t.gameObject.components) c.destroyed = true;
                t.gameObject.destroyed = true;
                EngineLoop.Unregister(t.gameObject);
            }
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return transform.Tree()
                .Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.components.OfType<T>().FirstOrDefault();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// The name must match exactly, unlike Unity, which treats a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineLoop.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }
}
