// Stand-in for the Unity engine (UnityEngine): GL, of which only Clear on the active render texture is kept.
namespace UnityEngine
{
    public static class GL
    {
        /// <summary>Fills the active render texture; clearing the screen changes nothing, as it is never drawn.</summary>
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth = 1f)
        {
            if (clearColor && RenderTexture.active != null) RenderTexture.active.Fill(backgroundColor);
        }
    }
}
