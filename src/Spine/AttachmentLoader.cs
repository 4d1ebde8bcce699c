/*
 * Creates attachments of each kind for a skin by name; region and mesh calls also receive a path,
 * and any method may return null to skip that attachment.
 */
namespace Spine {
	public interface AttachmentLoader {
		/// <returns>May be null to not load an attachment.</returns>
		RegionAttachment NewRegionAttachment (Skin skin, string name, string path);

		/// <returns>May be null to not load an attachment.</returns>
		MeshAttachment NewMeshAttachment (Skin skin, string name, string path);

        /// <returns>May be null to not load an attachment.</returns>
		BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, string name);

		/// <returns>May be null to not load an attachment.</returns>
		PathAttachment NewPathAttachment (Skin skin, string name);
	}
}
