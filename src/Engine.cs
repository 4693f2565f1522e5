/*
 * Gives the idle and max rpm from its own fields and the live rpm and running state from the
 * vehicle's data bus, reached through the VehicleBase that Vehicle.Awake passes in.
 */
namespace VehicleDynamics
{
    using UnityEngine;
    using VehiclePhysics;

    public class Engine : MonoBehaviour, IEngine, IVehiclePhysicsReliant
    {
        public float idleRpm;
        public float maxRpm;

        private VehicleBase vehicleBase;

        public float IdleRpm {
            get {
                return idleRpm;
            }
        }

        public float MaxRpm {
            get {
                return maxRpm;
            }
        }

        /// <summary>
        /// The data bus holds the rpm times 1000.
        /// </summary>
        public float Rpm()
        {
            return vehicleBase.data.Get(Channel.Vehicle, VehicleData.EngineRpm) / 1000.0f;
        }

        public bool IsWorking()
        {
            return Utils.IsEngineWorking(vehicleBase);
        }

        public void SetVehiclePhysics(VehicleBase vehiclebase)
        {
            // Until this call, Rpm and IsWorking throw on the null base.
            vehicleBase = vehiclebase;
        }
    }
}
