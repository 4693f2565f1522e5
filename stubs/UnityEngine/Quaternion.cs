// Plain stand-in for the Unity engine's Quaternion: only the members that this project calls; the math is
// handed on to System.Numerics.
namespace UnityEngine
{
    using Numerics = System.Numerics;

    public struct Quaternion
    {
        private readonly Numerics.Quaternion value;

        private Quaternion(Numerics.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity
        {
            get {
                return new Quaternion(Numerics.Quaternion.Identity);
            }
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(Numerics.Quaternion.Inverse(rotation.value));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.value * b.value);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Numerics.Vector3 rotated = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), rotation.value);
            return new Vector3(rotated.X, rotated.Y, rotated.Z);
        }
    }
}
