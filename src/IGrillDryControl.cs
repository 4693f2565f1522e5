/*
 * Switches the grill dryer and reports whether the grills dry.
 */
namespace VehicleDynamics
{
    public interface IGrillDryControl : IVehiclePhysicsReliant
    {
        bool GrillsAreDrying();
        void SetDryer(bool dryerEnabled);
    }
}
