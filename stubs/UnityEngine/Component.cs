// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and Transform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the method after the given seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Call { target = this, method = methodName, due = Engine.scaledTime + time });
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 look = new Vector3(0, 0, 1);
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                Engine.Wake(gameObject);
            }
        }

        /// <summary>The direction the object faces; a zero vector leaves it as it was.</summary>
        public Vector3 forward
        {
            get { return look; }
            set { float length = Vector3.Distance(value, new Vector3(0, 0, 0)); if (length > 0) look = value * (1 / length); }
        }

        /// <summary>Moves by v in the object's own space: z along forward, x to its right, y up.</summary>
        public void Translate(Vector3 v)
        {
            Vector3 right = new Vector3(look.z, 0, -look.x);
            float length = Vector3.Distance(right, new Vector3(0, 0, 0));
            if (length > 0) right = right * (1 / length);
            Vector3 up = new Vector3(look.y * right.z, look.z * right.x - look.x * right.z, -look.y * right.x);
            position = position + right * v.x + up * v.y + look * v.z;
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A direct child with that name, active or not.</summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
                if (child.gameObject.name == name) return child;
            return null;
        }
    }
}
