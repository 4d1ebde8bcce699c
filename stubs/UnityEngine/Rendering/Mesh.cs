// Stand-in for the Unity engine (UnityEngine): Mesh, named by the Spine mesh generator interfaces.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
    }
}
