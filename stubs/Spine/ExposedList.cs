// Stand-in for the Spine runtime (spine-csharp): bare type named by src/Spine/Timeline.cs and ISubmeshSetMeshGenerator.cs.
namespace Spine {
	public class ExposedList<T> {
	}
}
