// Stand-in for the Unity engine's Animator: it records its bools and, for a trigger, sends
// the animation events that the host gave it to the scripts on its GameObject as scaled time passes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Calls functionName, time seconds after the trigger of that name was set.</summary>
    [System.Serializable]
    public class AnimationEvent
    {
        public string trigger;
        public float time;
        public string functionName;
    }

    public class Animator : Behaviour
    {
        public AnimationEvent[] events = new AnimationEvent[0];
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        List<Engine.Call> playing = new List<Engine.Call>();

        public void SetTrigger(string name)
        {
            foreach (AnimationEvent e in events)
                if (e.trigger == name) playing.Add(new Engine.Call { method = e.functionName, due = Engine.scaledTime + e.time });
            playing = playing.OrderBy(call => call.due).ToList();
        }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        public IEnumerable<string> BoolsOn() { return bools.Where(p => p.Value).Select(p => p.Key); }

        internal void SendDueEvents(float now)
        {
            while (playing.Count > 0 && playing[0].due <= now)
            {
                string method = playing[0].method;
                playing.RemoveAt(0);
                foreach (Component c in gameObject.components.ToArray())
                    if (c is MonoBehaviour) Engine.Send(c, method);
            }
        }
    }
}
