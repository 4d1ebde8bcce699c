// Stand-in for the Spine runtime (spine-csharp): a track entry as AnimationState set it.
namespace Spine {
	public class TrackEntry {
		internal TrackEntry (int trackIndex, Animation animation, bool loop, float delay) {
			TrackIndex = trackIndex;
			Animation = animation;
			Loop = loop;
			Delay = delay;
		}

		public int TrackIndex { get; private set; }
		public Animation Animation { get; private set; }
		public bool Loop { get; set; }
		public float Delay { get; set; }
	}
}
