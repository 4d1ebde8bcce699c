// Stand-in for the Spine runtime (spine-csharp): bare type named by src/Spine/AttachmentLoader.cs.
namespace Spine {
	public class Skin {
	}
}
