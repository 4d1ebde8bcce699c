// Stand-in for the Unity engine (UnityEngine): TextureFormat, the formats the game names.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }
}
