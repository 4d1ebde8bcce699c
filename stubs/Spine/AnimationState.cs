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

		/// <summary>Queues an animation after the last entry of a track, or sets it if the track is empty.</summary>
		public TrackEntry AddAnimation (int trackIndex, string animationName, bool loop, float delay) {
			TrackEntry entry = new TrackEntry(trackIndex, new Animation(animationName), loop, delay);
			TrackEntry last = GetCurrent(trackIndex);
			if (last == null) {
				tracks[trackIndex] = entry;
				return entry;
			}
			while (last.Next != null)
				last = last.Next;
			last.Next = entry;
			return entry;
		}

		public void ClearTracks () {
			tracks.Clear();
		}

		/// <returns>May be null.</returns>
		public TrackEntry GetCurrent (int trackIndex) {
			TrackEntry entry;
			tracks.TryGetValue(trackIndex, out entry);
			return entry;
		}
	}
}
