/*
 * Blend modes for drawing: normal, additive, multiply or screen.
 */
namespace Spine {
	public enum BlendMode {
		normal, additive, multiply, screen
	}
}
