// Stand-in for the Unity engine (UnityEngine): Screen, a fixed 1024x768 landscape display.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }
}
