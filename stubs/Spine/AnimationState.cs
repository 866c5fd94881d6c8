// Stand-in for Spine's runtime animation state (namespace Spine): it only holds which animation each track was set to.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(trackIndex, animationName, loop);
            _tracks[trackIndex] = entry;
            return entry;
        }

        // Clears the track (an empty animation mixed in over mixDuration).
        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            return SetAnimation(trackIndex, "<empty>", false);
        }
    }

    public class TrackEntry
    {
        private readonly int _trackIndex;
        private readonly string _animationName;
        private readonly bool _loop;

        internal TrackEntry(int trackIndex, string animationName, bool loop)
        {
            _trackIndex = trackIndex;
            _animationName = animationName;
            _loop = loop;
        }

        public override string ToString()
        {
            return _trackIndex + ": " + _animationName + (_loop ? " (loop)" : "");
        }
    }
}
