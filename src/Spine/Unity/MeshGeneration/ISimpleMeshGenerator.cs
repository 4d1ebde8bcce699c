/*
 * Builds one Unity mesh from a skeleton and keeps the last mesh built; Scale is write-only,
 * alongside the vertex settings.
 */
namespace Spine.Unity.MeshGeneration {
	public interface ISimpleMeshGenerator {

		UnityEngine.Mesh GenerateMesh (Skeleton skeleton);

		UnityEngine.Mesh LastGeneratedMesh { get; }

		// Settings
		float Scale { set; }
		float ZSpacing { get; set; }
		bool PremultiplyVertexColors { get; set; }
		bool AddNormals { get; set; }
		bool AddTangents { get; set; }
	}
}
