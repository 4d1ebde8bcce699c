// Stand-in for the Spine runtime (spine-csharp): an animation known only by its name.
namespace Spine {
	public class Animation {
		internal Animation (string name) {
			Name = name;
		}

		public string Name { get; private set; }
	}
}
