// Plain stand-in for the Unity engine's ContactPoint.
namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 normal;
    }
}
