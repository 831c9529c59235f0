// Stands in for UnityEngine.Object: the base of every engine object, with Unity's null semantics
// (a destroyed object equals null), Instantiate (deep clone) and Destroy (at the end of the frame).
using System;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string objName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objName; }
            set { objName = value; }
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other == null) return destroyed;
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++nextId;
            copy.destroyed = false;
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            return Serialization.Clone(original, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Serialization.Clone(original, parent);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Serialization.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Serialization.Clone(original, parent);
        }

        /// <summary>The active and enabled components of this type, for the host.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.FindAll<T>();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Loading a scene here never unloads the current one.
        }

        public static void Destroy(Object obj)
        {
            Engine.QueueDestroy(obj);
        }
    }
}
