/*
 * Flag values overlap: OnlyTranslation 7 includes bits 1 and 2, and NoScaleOrReflection 6 includes
 * bit 2.
 */
using System;

namespace Spine {
	[Flags]
	public enum TransformMode {
		Normal = 0,
		OnlyTranslation = 7,
		NoRotationOrReflection = 1,
		NoScale = 2,
		NoScaleOrReflection = 6
	}
}
