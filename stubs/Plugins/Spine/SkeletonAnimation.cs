// Stands in for the Spine plug-in: the SkeletonAnimation component and its data asset (a renderer: no drawing, only the animation state).
using Spine;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        public float scale = 1f;
        internal readonly SkeletonData data = new SkeletonData();
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public bool loop;
        public float timeScale = 1f;
        Skeleton skel;
        Spine.AnimationState animState;

        void Awake()
        {
            // This stub replaces a missing asset with a blank one, while the Spine runtime logs an
            // error and leaves the component uninitialised.
            if (skeletonDataAsset == null)
            {
                skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            }
        }

        public Skeleton skeleton
        {
            get
            {
                if (skel == null)
                {
                    skel = new Skeleton(skeletonDataAsset != null ? skeletonDataAsset.data : new SkeletonData());
                }
                return skel;
            }
        }

        public Spine.AnimationState state { get { return animState ?? (animState = new Spine.AnimationState(skeleton.data)); } }
        public Spine.AnimationState AnimationState { get { return state; } }

        public string AnimationName
        {
            get { return state.GetCurrent(0)?.Animation.Name; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    state.ClearTrack(0);
                }
                else if (value != AnimationName)
                {
                    state.SetAnimation(0, value, loop);
                }
            }
        }

        void Update() { state.Update(Time.deltaTime * timeScale); }
    }
}
