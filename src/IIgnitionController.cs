/*
 * Reads the ignition status and registers blockers that hold it.
 */
namespace VehicleDynamics
{
    public interface IIgnitionController
    {
        IgnitionStatus Status { get; }
        void SetBlocked(object blocker, bool blocked);
    }
}
