// Stand-in for the Spine Unity runtime (spine-unity): bare mesh-instruction types named by src/Spine/Unity/MeshGeneration.
namespace Spine.Unity.MeshGeneration {
	public class SubmeshedMeshInstruction {
	}

	public class SubmeshInstruction {
	}

	public class MeshAndMaterials {
	}
}
