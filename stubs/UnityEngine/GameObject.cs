// Stand-in for the Unity engine: a GameObject holds its Transform and components and is active
// or not; Find sees active objects only.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The constructor attaches the Transform first, and transform reads it back as the component
    /// at index 0.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform(), false);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        /// <summary>
        /// This is internal in the stub, whereas Unity's activeInHierarchy is public.
        /// </summary>
        internal bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component, true);
            return component;
        }

        internal void Attach(Component component, bool wake)
        {
            component.owner = this;
            components.Add(component);
            if (wake) Engine.Wake(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return null;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }
}
