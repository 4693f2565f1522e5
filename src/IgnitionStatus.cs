/*
 * Key positions, from no key in the lock to start.
 */
namespace VehicleDynamics
{
    public enum IgnitionStatus
    {
        NoKey,
        Off,
        On,
        Start
    }
}
