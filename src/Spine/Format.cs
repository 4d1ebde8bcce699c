/*
 * Pixel formats, from single-channel alpha up to full RGBA8888.
 */
namespace Spine {
	/// <summary>
	/// Affects how pixels are read into a texture.
	/// </summary>
	public enum Format {
		Alpha, Intensity, LuminanceAlpha, RGB565, RGBA4444, RGB888, RGBA8888
	}
}
