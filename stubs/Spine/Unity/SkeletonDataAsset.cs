// Stand-in for the Spine Unity runtime (spine-unity): bare type named by src/Spine/Unity/ISpineInterfaces.cs.
namespace Spine.Unity {
	public class SkeletonDataAsset {
	}
}
