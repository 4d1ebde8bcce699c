namespace Spine {
	/// <summary>
	/// Interface for items in the animation pose that can be updated, such as constraints or skeletons.
	/// </summary>
	public interface IUpdatable {
		/// <summary>
		/// Computes the constraint's applied values.
		/// </summary>
		void Update ();
	}
}
