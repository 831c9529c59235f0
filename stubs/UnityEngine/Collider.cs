// Stands in for UnityEngine.Collider and UnityEngine.BoxCollider: the click area of an object (disabled, it takes no clicks).
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField]
        bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; }
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField]
        Vector3 mSize = Vector3.one;

        public Vector3 size
        {
            get { return mSize; }
            set { mSize = value; }
        }
    }
}
