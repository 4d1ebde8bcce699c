// Stand-in for the Spine runtime (spine-csharp): AnimationState remembers the entry set on each track; nothing is played.
using System.Collections.Generic;

namespace Spine {
	public class AnimationState {
		private Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

		/// <summary>Sets the current animation for a track at once.</summary>
		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
			TrackEntry entry = new TrackEntry(trackIndex, new Animation(animationName), loop, 0);
			tracks[trackIndex] = entry;
			return entry;
		}

		public void ClearTracks () {
			tracks.Clear();
		}
	}
}
