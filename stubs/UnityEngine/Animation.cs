// Stands in for the Unity engine: Animation, AnimationState, AnimationClip, AnimationEvent, Animator (play state on the frame clock; controller transitions from text data).
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public string stringParameter { get; set; }
    }

    public class AnimationClip : Object
    {
        List<AnimationEvent> eventList = new List<AnimationEvent>();

        public float length { get; set; }
        public AnimationEvent[] events { get { return eventList.ToArray(); } set { eventList = new List<AnimationEvent>(value ?? new AnimationEvent[0]); } }

        public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
    }

    public class AnimationState
    {
        internal float startTime;

        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public float length { get { return clip.length; } }
        public float normalizedTime { get { return length > 0f ? (Time.time - startTime) / length : 0f; } }
    }

    // Holds its clips (copied with the prefab) as named states; a state plays from Play/CrossFade until its clip's length has passed.
    public class Animation : Behaviour, IEnumerable
    {
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        [SerializeField] AnimationClip defaultClip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState playing;

        public AnimationClip clip
        {
            get { return defaultClip; }
            set
            {
                defaultClip = value;
                if (value != null && this[value.name] == null)
                {
                    clips.Add(value);
                }
            }
        }

        public AnimationState this[string name]
        {
            get
            {
                AnimationClip c = clips.Find(x => x != null && x.name == name);
                if (c != null && !states.ContainsKey(name))
                {
                    states[name] = new AnimationState { clip = c, name = name };
                }
                return c == null ? null : states[name];
            }
        }

        public AnimationClip GetClip(string name) { return this[name]?.clip; }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                return false;
            }
            s.startTime = Time.time;
            playing = s;
            return true;
        }

        /// <summary>
        /// Switches at once with no blend; Unity's CrossFade fades the new state in over a fade
        /// length, 0.3 seconds by default.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }

        public bool IsPlaying(string name) { return playing != null && playing.name == name && Time.time < playing.startTime + playing.length; }

        public void Stop() { playing = null; }

        public IEnumerator GetEnumerator() { return clips.FindAll(c => c != null).ConvertAll(c => this[c.name]).GetEnumerator(); }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float elapsed;

        // No controller art exists: a state has no clip, so its length is 0 and its time counts in seconds.
        public float length { get { return 0f; } }
        public float normalizedTime { get { return elapsed; } }

        public bool IsName(string name) { return stateName == name; }
    }

    // Keeps its parameters and the state last played.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string stateName = "";
        float stateTime;

        [field: SerializeField] public float speed { get; set; } = 1f;

        // The controller's transitions are art: text data "Animator/<object name>" maps "parameter=value" to the state it enters.
        public void SetBool(string name, bool value)
        {
            bool changed = !bools.TryGetValue(name, out bool old) || old != value;
            bools[name] = value;
            TextAsset controller = changed ? Resources.Load<TextAsset>("Animator/" + gameObject.name) : null;
            if (controller != null && JsonSerializer.Deserialize<Dictionary<string, string>>(controller.text).TryGetValue(name + "=" + value, out string state))
            {
                Play(state, 0, 0f);
            }
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            // The layer and normalizedTime arguments are ignored and the state always starts at
            // time zero; Unity starts the state at the given normalized time on the given layer.
            this.stateName = stateName;
            stateTime = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored here; Unity answers for the given layer.
            return new AnimatorStateInfo { stateName = stateName, elapsed = (Time.time - stateTime) * speed };
        }
    }
}
