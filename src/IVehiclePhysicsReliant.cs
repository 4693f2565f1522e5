/*
 * Gets the VehicleBase that Vehicle.Awake hands out.
 */
namespace VehicleDynamics
{
    using VehiclePhysics;

    public interface IVehiclePhysicsReliant
    {
        void SetVehiclePhysics(VehicleBase vehiclebase);
    }
}
