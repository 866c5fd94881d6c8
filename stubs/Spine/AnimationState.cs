// Stand-in for Spine's runtime animation state (namespace Spine): it only holds which animation each track was set to.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        private readonly Dictionary<int, string> _tracks = new Dictionary<int, string>();

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            _tracks[trackIndex] = animationName;
        }

        // Clears the track (an empty animation mixed in over mixDuration).
        public void SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            _tracks.Remove(trackIndex);
        }
    }
}
