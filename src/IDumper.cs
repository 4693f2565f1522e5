/*
 * Drives a dump body by input and reports its rotation, position and motion flags.
 */
namespace VehicleDynamics
{
    using UnityEngine;

    public interface IDumper
    {
        void SetDumpInput(float input);
        Quaternion DumpLocalRotation { get; }
        float DumpPosition { get; }
        bool FloatingDump { get; set; }
        bool FixedDump { get; set; }
        bool IsDumpGoingUp { get; set; }
        bool IsDumpGoingDown { get; set; }
    }
}
