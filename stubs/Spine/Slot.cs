// Stand-in for the Spine runtime (spine-csharp): a slot's colour.
namespace Spine {
	public class Slot {
		public float R { get; set; } = 1;
		public float G { get; set; } = 1;
		public float B { get; set; } = 1;
	}
}
