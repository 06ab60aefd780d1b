// Stand-in for Unity 4's legacy Animation: named clips with a length and AnimationEvents. Play runs a
// clip with frame time and sends each event's function to the object as the clip's time passes it;
// nothing is posed or drawn. Written for this project from the game's calls; not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        [System.NonSerialized] readonly List<AnimationEvent> events = new List<AnimationEvent>();
        [System.NonSerialized] float clipLength;
        [System.NonSerialized] internal bool loop;

        public AnimationClip() { }
        // host: a clip of that length, looping or not, with its events (Unity makes these in the editor).
        public AnimationClip(string name, float length, bool loop, params AnimationEvent[] events)
        {
            this.name = name;
            clipLength = length;
            this.loop = loop;
            this.events.AddRange(events);
        }

        public float length { get { return clipLength; } }
        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
        internal IEnumerable<AnimationEvent> Events { get { return events.ToList(); } }
    }

    public class AnimationState
    {
        public float speed = 1;
        public AnimationClip clip { get; internal set; }
        internal float time;
        internal bool playing, fresh;
    }

    public class Animation : Behaviour
    {
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        [System.NonSerialized] Dictionary<string, AnimationState> states;

        // host (Unity API as well): adds a clip under a name.
        public void AddClip(AnimationClip clip, string newName) { clips.Add(clip); clip.name = newName; states = null; }

        Dictionary<string, AnimationState> States
        {
            get
            {
                if (states == null)
                {
                    states = new Dictionary<string, AnimationState>();
                    foreach (AnimationClip c in clips) states[c.name] = new AnimationState { clip = c };
                }
                return states;
            }
        }

        public AnimationState this[string name]
        {
            get { AnimationState s; return States.TryGetValue(name, out s) ? s : null; }
        }
        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s == null ? null : s.clip;
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState other in States.Values) other.playing = false;
            s.time = 0;
            s.playing = true;
            s.fresh = true;
            return true;
        }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }
        public void Stop() { foreach (AnimationState s in States.Values) s.playing = false; }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.playing = false; }

        internal bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy && EngineHost.InScene(gameObject); } }

        // Moves each playing clip on by dt and sends the events it passes.
        internal void Advance(float dt)
        {
            foreach (AnimationState s in States.Values.Where(v => v.playing).ToList())
            {
                float from = s.time, length = s.clip.length;
                bool fresh = s.fresh;
                s.fresh = false;
                s.time += dt * s.speed;
                if (s.time >= length && !s.clip.loop)
                {
                    s.playing = false;
                    Fire(s, from, length, fresh);
                    s.time = length;
                }
                else if (s.time >= length && length > 0)
                {
                    Fire(s, from, length, fresh);
                    s.time %= length;
                    Fire(s, 0, s.time, true);
                }
                else Fire(s, from, s.time, fresh);
            }
        }

        void Fire(AnimationState s, float from, float to, bool includeFrom)
        {
            foreach (AnimationEvent e in s.clip.Events.OrderBy(e => e.time))
                if ((e.time > from || (includeFrom && e.time == from)) && e.time <= to && !destroyed)
                    gameObject.SendMessage(e.functionName, null, SendMessageOptions.RequireReceiver);
        }
    }
}
