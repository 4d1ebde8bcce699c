/*
 * Declares the contract for animation timelines, which write a skeleton property at a given time,
 * blended by alpha, and may add fired events to a list. PropertyId combines the timeline's type
 * and the affected property into one integer, and TimelineType lists the types.
 */
namespace Spine {
	public interface Timeline {
		/// <summary>Applies this timeline to the skeleton.</summary>
		/// <param name="skeleton">The skeleton the timeline is being applied to. This provides access to the bones, slots, and other skeleton components the timeline may change.</param>
		/// <param name="lastTime">The last time in seconds this timeline was applied. Timelines such as EventTimeline trigger only at specific times rather than every frame. In that case, the timeline triggers everything between <c>lastTime</c> (exclusive) and <c>time</c> (inclusive).</param>
		/// <param name="time">The time in seconds the timeline should be applied.</param>
		/// <param name="events">If any events are fired, they are added to this list. Can be null to ignore firing events or if the timeline does not fire events.</param>
		/// <param name="alpha">0 applies the current or setup value. 1 applies the timeline value fully. Between 0 and 1 applies a value between the current or setup value and the timeline value.</param>
		/// <param name="setupPose">If true, absolute values should be used for any properties that would otherwise be mixed with the setup pose.</param>
		/// <param name="mixingOut">This is true when the timeline is being applied for out-mixing during a crossfade.</param>
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha, bool setupPose, bool mixingOut);

		/// <summary>
		/// Uniquely encodes both the type of this timeline and the skeleton property that it affects.
		/// </summary>
		int PropertyId { get; }
	}

	/// <summary>
	/// Numbered in declaration order from Rotate = 0, so Translate is 1 and PathConstraintMix is
	/// 13; inserting a member renumbers every later one.
	/// </summary>
	internal enum TimelineType {
		Rotate = 0, Translate, Scale, Shear, Attachment, Color, Deform, Event, DrawOrder,
		IkConstraint, TransformConstraint, PathConstraintPosition, PathConstraintSpacing, PathConstraintMix }
}
