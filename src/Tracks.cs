/*
 * Turns a set of blockers into the handbrake input and reads track motion from the vehicle speed
 * on the data bus, both through the VehicleBase that Vehicle.Awake passes in.
 */
namespace VehicleDynamics
{
    using System.Collections.Generic;
    using VehiclePhysics;

    public class Tracks : ITracks, IVehiclePhysicsReliant
    {
        private List<object> blockersList = new List<object>();
        private VehicleBase vehicleBase;

        /// <summary>
        /// The handbrake holds the tracks while any blocker is registered, and lets go with the last one.
        /// </summary>
        public void SetBlocked(object blocker, bool blocked)
        {
            if (!blocked) {
                blockersList.Remove(blocker);
            } else if (!blockersList.Contains(blocker)) {
                blockersList.Add(blocker);
            }
            // Rewritten on every call; an object blocking twice counts once, so one release frees
            // it.
            vehicleBase.data.Set(Channel.Input, InputData.Handbrake, (blockersList.Count > 0) ? 10000 : 0);
        }

        public bool AreTracksMoving()
        {
            // Any nonzero speed, in either direction, counts as moving.
            return vehicleBase.data.Get(Channel.Vehicle, VehicleData.Speed) != 0;
        }

        public void SetVehiclePhysics(VehicleBase vehiclebase)
        {
            vehicleBase = vehiclebase;
        }
    }
}
