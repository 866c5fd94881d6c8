// Stand-in for Spine-Unity's UI renderer (Spine.Unity.SkeletonGraphic) and its data asset: a graphic that holds
// the skeleton data and the animation state the code sets; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;

        /// <summary>
        /// Exists even without skeletonDataAsset; Spine leaves it null until data loads.
        /// </summary>
        private readonly Spine.AnimationState _animationState = new Spine.AnimationState();

        public Spine.AnimationState AnimationState
        {
            get { return _animationState; }
        }
    }

    public class SkeletonDataAsset : ScriptableObject
    {
    }
}
