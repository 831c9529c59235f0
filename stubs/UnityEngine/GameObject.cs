// Stands in for UnityEngine.GameObject: a named node holding a Transform and components,
// with its own active flag; activation runs the components' Awake/OnEnable, deactivation OnDisable.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal readonly bool asset;
        readonly Transform trans;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.LoadingAsset;
            trans = new Transform();
            trans.go = this;
            components.Add(trans);
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return trans; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (trans.parentT == null || trans.parentT.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Calling this on a destroyed object simply returns here, whereas Unity throws a
            // MissingReferenceException when a destroyed GameObject is used.
            if (value == active || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (!was && now) Engine.Activate(this);
            else if (was && !now) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            return AddCore(type, true);
        }

        internal Component AddCore(Type type, bool wake)
        {
            if (type.IsAbstract)
            {
                Debug.LogError("AddComponent: " + type.Name + " is abstract");
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in req.Types)
                {
                    if (t != null && GetComponent(t) == null) AddCore(t, wake);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is Behaviour b && !asset)
            {
                Engine.Track(b);
                if (wake && activeInHierarchy) Engine.Wake(b);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            // When T is neither a component type nor an interface, this just finds nothing,
            // whereas Unity's generic GetComponent throws an ArgumentException for such a type.
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (Component c in g.components)
            {
                if (!c.destroyed && c is T t) list.Add(t);
            }
            foreach (Transform child in g.trans.children) Collect(child.gameObject, includeInactive, list);
        }

        /// <summary>Calls the named method (any visibility, no arguments) on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour m && !m.destroyed) Engine.Send(m, methodName);
            }
        }

        /// <summary>Calls the named method (any visibility) taking value on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour m && !m.destroyed) Engine.Send(m, methodName, value);
            }
        }
    }
}
