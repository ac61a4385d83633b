// Stand-in for the Unity engine: the base of every engine object, with Instantiate, Destroy and
// DontDestroyOnLoad. A destroyed object compares equal to null, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate copies in two passes: CopyHierarchy maps every source object to its copy, then
    /// CopyFields rewrites fields through that map so references into the hierarchy point at the
    /// copies, and Awake is sent last.
    /// </summary>
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here, and passing a component throws
            // InvalidCastException. Unity instead clones the component's whole object and returns
            // the copied component.
            GameObject source = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            Engine.Wake(copy);
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            // Position and rotation are set after Awake has already run. In Unity, the clone's
            // Awake already sees them.
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>Takes effect at the end of the frame; a GameObject's children go with it.</summary>
        public static void Destroy(Object obj) { if (obj != null) Engine.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            (obj is Component c ? c.gameObject : (GameObject)obj).kept = true;
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.active = source.active;
            copy.transform.parent = parent;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component made = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType());
                if (!(c is Transform)) copy.Attach(made, false);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
                CopyHierarchy(child.gameObject, copy.transform, map);
            return copy;
        }

        // The engine's serialization: public and [SerializeField] fields of primitive, string, enum
        // and struct types, engine objects (pointed at the copy inside the copied hierarchy),
        // [Serializable] classes and one-dimensional arrays of these. Other collections keep the
        // new object's own value.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && Serialized(f.FieldType))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static bool Serialized(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object obj) return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            object made = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, made, map);
            return made;
        }
    }
}
