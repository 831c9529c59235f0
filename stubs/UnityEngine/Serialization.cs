// Stands in for Unity's serialization of components: the serialized fields (public or [SerializeField]),
// Instantiate's deep clone with references inside the hierarchy remapped, and the wiring of unset
// Component/GameObject/Transform fields to children named after them (what the prefab would have held).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>The serialized fields of a component type, from its own class up to (not including) the engine's base classes.</summary>
        internal static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (fieldCache.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    // Any field type is taken here, where Unity only serializes types it can
                    // serialize: a Dictionary field, for example, is not serialized by Unity, so a
                    // Unity clone does not get the original's dictionary.
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            }
            fieldCache[type] = list;
            return list;
        }

        internal static bool IsReference(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
        }

        internal static Object Clone(Object original, Transform parent)
        {
            if ((object)original == null || original.destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (original is Component oc) source = oc.gameObject;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool loading = Engine.LoadingAsset;
            Engine.LoadingAsset = false;
            GameObject root;
            try
            {
                root = CopyTree(source, map);
            }
            finally
            {
                Engine.LoadingAsset = loading;
            }
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            root.name = source.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            if (root.activeInHierarchy) Engine.Activate(root);
            return original is Component ? map[original] : root;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name);
            g.active = source.active;
            map[source] = g;
            Transform st = source.transform, t = g.transform;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = g.AddCore(c.GetType(), false);
                if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
                map[c] = copy;
            }
            foreach (Transform child in st.children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.parentT = t;
                t.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o)
            {
                Object m;
                return map.TryGetValue(o, out m) ? m : o;
            }
            if (v is EventDelegate d && d.target != null && map.ContainsKey(d.target))
            {
                return new EventDelegate((MonoBehaviour)map[d.target], d.methodName);
            }
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in l) copy.Add(Remap(item, map));
                return copy;
            }
            // Values other than Objects, EventDelegates with a remapped target, arrays and generic
            // lists are returned as they are. A clone therefore shares a nested class instance or
            // a Dictionary with its original, while Unity's Instantiate gives a [Serializable]
            // class field its own copy.
            return v;
        }

        /// <summary>Wires c's unset serialized fields: a Component/GameObject/Transform field to the first descendant
        /// named after it (created under c's object with the needed component when missing); null strings, arrays
        /// and lists become empty, as Unity's serializer leaves them.</summary>
        internal static void Wire(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                Type ft = f.FieldType;
                object cur = f.GetValue(c);
                if (ft == typeof(string))
                {
                    if (cur == null) f.SetValue(c, "");
                    continue;
                }
                if (ft.IsArray)
                {
                    if (cur == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    continue;
                }
                if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    if (cur == null) f.SetValue(c, Activator.CreateInstance(ft));
                    continue;
                }
                if (!IsReference(ft) || cur != null || f.IsDefined(typeof(NoWire), false)) continue;
                f.SetValue(c, Resolve(c.transform, f.Name, ft));
            }
        }

        /// <summary>The object of type ft on the descendant of holder named name; made when missing.</summary>
        internal static object Resolve(Transform holder, string name, Type ft)
        {
            Transform t = FindDescendant(holder, name);
            if (t == null && ft.IsAbstract) return null;
            if (t == null)
            {
                GameObject g = new GameObject(name);
                g.transform.parentT = holder;
                holder.children.Add(g.transform);
                t = g.transform;
            }
            if (ft == typeof(GameObject)) return t.gameObject;
            Component found = t.gameObject.GetComponent(ft);
            if (found != null || ft.IsAbstract) return found;
            Component added = t.gameObject.AddCore(ft, false);
            foreach (Component c in t.gameObject.components.ToArray())
            {
                if (c != t && c is Behaviour b && !b.awoken) Wire(c);
            }
            foreach (Component c in t.gameObject.components.ToArray())
            {
                if (c is Behaviour b && !t.gameObject.asset && t.gameObject.activeInHierarchy) Engine.Wake(b);
            }
            return added;
        }

        static Transform FindDescendant(Transform t, string name)
        {
            foreach (Transform c in t.children)
            {
                if (c.name == name) return c;
            }
            foreach (Transform c in t.children)
            {
                Transform found = FindDescendant(c, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    /// <summary>Marks a stand-in field that the wiring leaves alone (set by the caller).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NoWire : Attribute
    {
    }
}
