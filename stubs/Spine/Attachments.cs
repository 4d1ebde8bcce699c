// Stand-in for the Spine runtime (spine-csharp): bare attachment types named by src/Spine/AttachmentLoader.cs.
namespace Spine {
	public class RegionAttachment {
	}

	public class MeshAttachment {
	}

	public class BoundingBoxAttachment {
	}

	public class PathAttachment {
	}
}
