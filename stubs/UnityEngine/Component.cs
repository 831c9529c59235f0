// Stands in for UnityEngine.Component and UnityEngine.Behaviour: a part of a GameObject;
// a Behaviour can be enabled and disabled (OnEnable/OnDisable).
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go == null ? null : go.transform; }
        }

        public override string name
        {
            get { return go == null ? "" : go.name; }
            set { if (go != null) go.name = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return go.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        internal bool awoken, started, enableSent;

        public bool enabled
        {
            get { return isEnabled; }
            set { Engine.SetEnabled(this, value); }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && !destroyed && go != null && go.activeInHierarchy; }
        }
    }
}
