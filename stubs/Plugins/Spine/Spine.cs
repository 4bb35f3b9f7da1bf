// Stands in for the Spine plug-in: plain skeleton data holders and the AnimationState tracks timed on the frame clock.
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
    public class Animation
    {
        internal Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; }
        public string name { get { return Name; } }
        public float Duration { get; }
    }

    // Holds the animations named so far; art is blank, so an animation first named has 1 s.
    public class SkeletonData
    {
        public List<Animation> Animations { get; } = new List<Animation>();

        internal Animation Find(string name)
        {
            // An unknown name adds a new 1 s animation in this stub, while the Spine runtime's
            // lookup gives null and SetAnimation throws for it.
            Animation a = Animations.FirstOrDefault(x => x.Name == name);
            if (a == null)
            {
                a = new Animation(name, 1f);
                Animations.Add(a);
            }
            return a;
        }
    }

    public class Skeleton
    {
        public SkeletonData data;
        string skin;

        internal Skeleton(SkeletonData data) { this.data = data; }

        public void SetSkin(string skinName) { skin = skinName; }
        public void SetToSetupPose() { }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public float TrackTime;
        public float timeScale = 1f;
        internal bool loop, ended;
        public bool Loop { get { return loop; } set { loop = value; } }
        internal float nextComplete;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Complete, End;
        public float TimeScale = 1f;
        readonly SkeletonData data;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        internal AnimationState(SkeletonData data) { this.data = data; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            ClearTrack(trackIndex);
            Animation a = data.Find(animationName);
            var e = new TrackEntry { Animation = a, loop = loop, nextComplete = a.Duration };
            tracks[trackIndex] = e;
            return e;
        }

        public TrackEntry GetCurrent(int trackIndex) { return tracks.TryGetValue(trackIndex, out TrackEntry e) ? e : null; }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry e = GetCurrent(trackIndex);
            tracks.Remove(trackIndex);
            Ended(e);
        }

        public void ClearTracks()
        {
            foreach (int i in tracks.Keys.ToArray())
            {
                ClearTrack(i);
            }
        }

        void Ended(TrackEntry e)
        {
            if (e != null && !e.ended)
            {
                e.ended = true;
                End?.Invoke(e);
            }
        }

        internal void Update(float delta)
        {
            foreach (KeyValuePair<int, TrackEntry> kv in tracks.ToArray())
            {
                TrackEntry e = kv.Value;
                if (e.ended)
                {
                    continue;
                }
                e.TrackTime += delta * TimeScale * e.timeScale;
                while (e.TrackTime >= e.nextComplete && !e.ended && GetCurrent(kv.Key) == e)
                {
                    e.nextComplete += e.Animation.Duration;
                    Complete?.Invoke(e);
                    // In this stub a non-looping entry ends right after its first Complete, while
                    // the Spine runtime keeps it on its track, holding the last pose, until it is
                    // cleared or replaced.
                    if (!e.loop && GetCurrent(kv.Key) == e)
                    {
                        Ended(e);
                    }
                }
            }
        }
    }
}
