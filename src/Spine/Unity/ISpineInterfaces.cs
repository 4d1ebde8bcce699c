/*
 * Small interfaces for Spine Unity components: one exposes a skeleton and its data asset, one
 * exposes an animation state, and one declares local, world and complete bone-update events plus
 * LateUpdate.
 */
using UnityEngine;

namespace Spine.Unity {
	#region ISkeletonComponent
	public interface ISkeletonComponent {
		SkeletonDataAsset SkeletonDataAsset { get; }
		Skeleton Skeleton { get; }
	}
	#endregion

	#region IAnimation
	public interface IAnimationStateComponent {
		AnimationState AnimationState { get; }
	}
	#endregion

	#region IHasSkeletonRenderer
	public delegate void UpdateBonesDelegate (ISkeletonAnimation animated);

	public interface ISkeletonAnimation {
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;
		void LateUpdate ();

		Skeleton Skeleton { get; }
	}
	#endregion
}
