/*
 * Kinds of attachment, matching the loader's factory methods plus Linkedmesh.
 */
using UnityEngine;

namespace Spine {
	public enum AttachmentType {
		Region, Boundingbox, Mesh, Linkedmesh, Path
	}
}
