// Stand-in for the Spine runtime (spine-csharp): bare type named by src/Spine/TextureLoader.cs.
namespace Spine {
	public class AtlasPage {
	}
}
