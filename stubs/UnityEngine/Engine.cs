// Stand-in for the Unity engine's player loop, for the host that runs the scenes: it keeps the
// objects, sends Awake, Start and Update by reflection as the engine does, runs Invokes and
// animation events, destroys objects at the end of the frame and loads scenes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Call { public MonoBehaviour target; public string method; public float due; }

        /// <summary>Scene builders, by the name that Application.LoadLevel takes.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static string pendingScene;
        internal static float scaledTime;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every object that has not been destroyed, active or not, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        /// <summary>One frame of the given real seconds; true when it ended with a scene load.</summary>
        public static bool Frame(float seconds)
        {
            Time.realtimeSinceStartup += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            scaledTime += Time.deltaTime;
            for (bool any = true; any; )
            {
                any = false;
                foreach (MonoBehaviour mb in Live())
                    if (!mb.started && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
                    {
                        mb.started = any = true;
                        Send(mb, "Start");
                    }
            }
            foreach (MonoBehaviour mb in Live())
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "Update");
            foreach (Call call in invokes.FindAll(c => c.due <= scaledTime))
            {
                invokes.Remove(call);
                if (call.target != null) Send(call.target, call.method);
            }
            foreach (GameObject go in objects.ToArray())
            {
                Animator animator = go.GetComponent<Animator>();
                if (animator != null) animator.SendDueEvents(scaledTime);
            }
            FlushDestroys();
            if (pendingScene == null) return false;
            string scene = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.kept) Remove(go);
            scenes[scene]();
            FlushDestroys();
            return true;
        }

        /// <summary>A fresh engine: every object destroyed, kept ones too, and time and chance reset.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Remove(go);
            destroyQueue.Clear();
            invokes.Clear();
            scenes.Clear();
            pendingScene = null;
            scaledTime = Time.realtimeSinceStartup = Time.deltaTime = 0;
            Time.timeScale = 1;
            Random.Seed();
        }

        /// <summary>Sends Awake to the components that are now active and have not had it.</summary>
        internal static void Wake(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.awoken)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        /// <summary>Calls the method of that name that the most derived class declares, if any.</summary>
        internal static void Send(Component target, string method)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    found = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, method)] = found;
            }
            if (found == null) return;
            try { found.Invoke(target, null); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj is GameObject go) Remove(go);
                else if (obj is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.transform.parent = null;
            objects.Remove(go);
        }
    }
}
