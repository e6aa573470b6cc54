// Stand-in for the Spine runtime for Unity (namespaces Spine.Unity and Spine.Unity.Modules): SkeletonGraphic and
// SkeletonAnimation components, each created with its AnimationState and Skeleton (advanced over the simulated time
// each frame), MeshGenerator settings, and SpriteAttacher. Plain: names, skins and sprites are recorded, nothing drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        readonly AnimationState state = new AnimationState();
        readonly Skeleton skel = new Skeleton();
        readonly MeshGenerator meshGenerator = new MeshGenerator();

        public AnimationState AnimationState { get { return state; } }
        public Skeleton Skeleton { get { return skel; } }
        public MeshGenerator MeshGenerator { get { return meshGenerator; } }

        void Update() { state.Update(Time.deltaTime); }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        readonly AnimationState state = new AnimationState();
        readonly Skeleton skel = new Skeleton();

        public AnimationState AnimationState { get { return state; } }
        public Skeleton skeleton { get { return skel; } }

        // Setting it plays that animation on track 0, not looped; a copy (Instantiate) starts with it again.
        string animationName;
        public string AnimationName
        {
            get { return state.Current(0); }
            set
            {
                if (value == animationName) return;
                animationName = value;
                if (string.IsNullOrEmpty(value)) state.ClearTracks();
                else state.SetAnimation(0, value, false);
            }
        }

        void Awake() { if (!string.IsNullOrEmpty(animationName)) state.SetAnimation(0, animationName, false); }

        void Update() { state.Update(Time.deltaTime); }
    }

    public class MeshGenerator
    {
        public struct Settings { public bool useClipping; }

        public Settings settings = new Settings { useClipping = true };
    }
}

namespace Spine.Unity.Modules
{
    public class SpriteAttacher : MonoBehaviour
    {
        public Sprite sprite;

        // Stand-in only: the sprite shown on the slot since the last Attach.
        public Sprite Attached { get; private set; }

        public void Initialize(bool overwrite) { }

        public void Attach() { Attached = sprite; }
    }
}
