// Plain stand-in for the Unity engine's Time: the host sets the frame times before each frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
    }
}
