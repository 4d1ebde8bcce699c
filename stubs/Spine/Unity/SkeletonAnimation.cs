// Stand-in for the Spine Unity runtime (spine-unity): SkeletonAnimation holds a skeleton and an animation state that remember what was asked; nothing is drawn.
using UnityEngine;

namespace Spine.Unity {
	public class SkeletonAnimation : MonoBehaviour {
		[System.NonSerialized] public Skeleton skeleton = new Skeleton();
		[System.NonSerialized] public Spine.AnimationState state = new Spine.AnimationState();
	}
}
