// Plain stand-in for the Unity engine's Mathf: only the members that this project calls.
namespace UnityEngine
{
    using System;

    public static class Mathf
    {
        public static float Abs(float value)
        {
            return Math.Abs(value);
        }

        public static float Pow(float value, float power)
        {
            return (float)Math.Pow(value, power);
        }

        public static float Clamp01(float value)
        {
            return Math.Min(Math.Max(value, 0), 1);
        }
    }
}
