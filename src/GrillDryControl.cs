namespace VehicleDynamics
{
    using UnityEngine;
    using VehiclePhysics;

    /// <summary>
    /// Controls the dryer of the radiator grills: keeps track of whether the grills are being dried.
    /// </summary>

    [DisallowMultipleComponent]
    public class GrillDryControl : MonoBehaviour, IGrillDryControl
    {
        /// <summary>
        /// Only stores the flag; nothing here changes the grills themselves.
        /// </summary>
        public bool GrillsAreDrying()
        {
            return _isDrying;
        }

        public void SetDryer(bool dryerEnabled)
        {
            _isDrying = dryerEnabled;
        }
            
        bool _isDrying = false;

        /// <summary>
        /// Left empty; this component takes nothing from the physics.
        /// </summary>
        public void SetVehiclePhysics(VehicleBase vehiclebase)
        {
        }
    }
}
