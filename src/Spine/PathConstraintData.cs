/*
 * Modes for a path constraint: rotation, position and spacing along the path.
 */
namespace Spine {
	public enum RotateMode { Tangent, Chain, ChainScale }

	public enum PositionMode { Fixed, Percent }

	public enum SpacingMode { Length, Fixed, Percent }
}
