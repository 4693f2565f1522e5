// Plain stand-in for the vehicle physics library's dump body control: plain fields, no motion.
namespace VehiclePhysics.Specialized
{
    using UnityEngine;

    public class DumperControl : MonoBehaviour
    {
        public float rate;
        public float input;
        public float position;
        public Transform dumpBodyJoint;
    }
}
