// Stand-in for the Unity engine: Screen, a fixed portrait phone screen (the host may set the size).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }
}
