/*
 * Turns the key status into the key input on the data bus, 1 to start, -1 to stop and 0 otherwise,
 * and keeps a set of blockers that keep a start from reaching the bus.
 */
namespace VehicleDynamics
{
    using System.Collections.Generic;
    using VehiclePhysics;

    public class IgnitionController : IIgnitionController, IVehiclePhysicsReliant
    {
        private List<object> blockersList = new List<object>();
        private VehicleBase vehicleBase;

        public IgnitionStatus Status { get; private set; }

        /// <summary>
        /// For the key switch. The key turns the engine over only while no blocker holds the ignition.
        /// </summary>
        public void SetStatus(IgnitionStatus status)
        {
            Status = status;
            int key = 0;
            // Start while any blocker is held writes 0, the same as On.
            if (status == IgnitionStatus.Start && blockersList.Count == 0) {
                key = 1;
            } else if (status == IgnitionStatus.Off || status == IgnitionStatus.NoKey) {
                key = -1;
            }
            vehicleBase.data.Set(Channel.Input, InputData.Key, key);
        }

        public void SetBlocked(object blocker, bool blocked)
        {
            // Blocker changes rewrite nothing on the bus; they count only at the next SetStatus. A
            // blocker added twice is kept once.
            if (!blocked) {
                blockersList.Remove(blocker);
            } else if (!blockersList.Contains(blocker)) {
                blockersList.Add(blocker);
            }
        }

        public void SetVehiclePhysics(VehicleBase vehiclebase)
        {
            vehicleBase = vehiclebase;
        }
    }
}
