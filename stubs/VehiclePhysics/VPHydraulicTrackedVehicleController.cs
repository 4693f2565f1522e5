// Plain stand-in for the vehicle physics library's hydraulic tracked vehicle: it owns an energy provider and
// computes nothing.
namespace VehiclePhysics.Specialized
{
    using System;

    public class VPHydraulicTrackedVehicleController : VehicleBase
    {
        public float fastIdleRpm;

        private readonly EnergyProvider energyProvider = new EnergyProvider();

        public override object GetInternalObject(Type type)
        {
            return type.IsInstanceOfType(energyProvider) ? energyProvider : null;
        }
    }
}
