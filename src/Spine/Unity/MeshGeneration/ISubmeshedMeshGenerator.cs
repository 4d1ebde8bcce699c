/*
 * Works in two steps: GenerateInstruction describes a skeleton's whole mesh, then GenerateMesh
 * turns that instruction into a mesh and materials; Separators lists slots.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity.MeshGeneration {
	public interface ISubmeshedMeshGenerator {

		SubmeshedMeshInstruction GenerateInstruction (Skeleton skeleton);

		MeshAndMaterials GenerateMesh (SubmeshedMeshInstruction wholeMeshInstruction);

		List<Slot> Separators { get; }

		// Settings
		float ZSpacing { get; set; }
		bool PremultiplyVertexColors { get; set; }
		bool AddNormals { get; set; }
		bool AddTangents { get; set; }
	}
}
