/*
 * Builds a mesh and materials from submesh instructions from startSubmesh to endSubmesh, scaled by
 * scale, which defaults to 1.
 */
namespace Spine.Unity.MeshGeneration {
	public interface ISubmeshSetMeshGenerator {

		MeshAndMaterials GenerateMesh (ExposedList<SubmeshInstruction> instructions, int startSubmesh, int endSubmesh, float scale = 1);

		// Settings
		float ZSpacing { get; set; }
		bool PremultiplyVertexColors { get; set; }
		bool AddNormals { get; set; }
		bool AddTangents { get; set; }
	}
}
