// Plain stand-in for the vehicle physics library's excavator and loader arm control: plain fields, no motion.
namespace VehiclePhysics.Specialized
{
    using UnityEngine;

    public class ExcavatorLoaderControl : MonoBehaviour
    {
        public float swingInput;
        public float swingInputGravity;
        public float swingPosition;
        public Transform swingJoint;

        public float boomInput;
        public float boomInputGravity;
        public float boomPosition;
        public Transform boomJoint;

        public float armInput;
        public float armInputGravity;
        public float armPosition;
        public Transform armJoint;

        public float frontBucketInput;
        public float frontBucketInputGravity;
        public float frontBucketPosition;
        public Transform frontBucketJoint;

        public float rearBucketInput;
        public float rearBucketInputGravity;
        public float rearBucketPosition;
        public Transform rearBucketJoint;

        public bool autoLeveling;
    }
}
