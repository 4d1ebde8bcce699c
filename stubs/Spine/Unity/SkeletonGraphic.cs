// Stand-in for the Spine Unity runtime (spine-unity): SkeletonGraphic, a UI graphic whose colour DOTween fades; nothing is drawn.
using UnityEngine.UI;

namespace Spine.Unity {
	public class SkeletonGraphic : MaskableGraphic {
	}
}
