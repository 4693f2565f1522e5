namespace VehicleDynamics
{
    using System.Collections.Generic;
    using UnityEngine;
    using VehiclePhysics;
    using VehiclePhysics.Specialized;

    /// <summary>
    /// Creates the vehicle's interior components and joins them to the physics and to each other. Added last
    /// to the vehicle's object, so that its Awake finds the other components there.
    /// </summary>
    public class Vehicle : MonoBehaviour
    {
        /// <summary>
        /// Set on a vehicle with a backhoe arm; null otherwise.
        /// </summary>
        public ExcavatorSettings excavatorSettings;
        /// <summary>
        /// Set on a vehicle with an excavator loader arm; null otherwise.
        /// </summary>
        public ExcavatorLoaderSettings excavatorLoaderSettings;

        private List<object> interiorComponents = new List<object>();

        public VehicleBase VehicleBase { get; private set; }

        public T GetInteriorComponent<T>() where T : class
        {
            foreach (object component in interiorComponents) {
                T match = component as T;
                if (match != null) {
                    return match;
                }
            }
            return null;
        }

        void Awake()
        {
            VehicleBase = GetComponent<VehicleBase>();
            AddInteriorComponent(GetComponent<Engine>());
            AddInteriorComponent(GetComponent<WheelLoader>());
            AddInteriorComponent(GetComponent<GrillDryControl>());
            AddInteriorComponent(new IgnitionController());
            AddInteriorComponent(new Tracks());
            if (VehicleBase is VPHydraulicTrackedVehicleController) {
                AddInteriorComponent(new HydraulicRPMControl());
            }
            if (excavatorSettings != null) {
                Excavator excavator = new Excavator();
                excavator.SetAguilonModeAlwaysActive(excavatorSettings.isAguilonModeAlwaysActive);
                AddInteriorComponent(excavator);
                AddInteriorComponent(new ExcavatorIgnitionBlock(excavator, excavatorSettings));
            }
            if (excavatorLoaderSettings != null) {
                ExcavatorLoader excavatorLoader = new ExcavatorLoader(excavatorLoaderSettings);
                AddInteriorComponent(excavatorLoader);
                AddInteriorComponent(new ExcavatorIgnitionBlock(excavatorLoader, excavatorLoaderSettings));
            }

            foreach (object component in interiorComponents) {
                IVehiclePhysicsReliant physicsReliant = component as IVehiclePhysicsReliant;
                if (physicsReliant != null) {
                    physicsReliant.SetVehiclePhysics(VehicleBase);
                }
            }
            foreach (object component in interiorComponents) {
                IVehicleReliant vehicleReliant = component as IVehicleReliant;
                if (vehicleReliant != null) {
                    vehicleReliant.SetVehicle(this);
                }
            }

            // Both wrappers take components from the vehicle, so they come last.
            AddInteriorComponent(Dumper.CreateIfDumper(this));
            AddInteriorComponent(BackhoeLoader.CreateIfBackhoeLoader(this));
        }

        private void AddInteriorComponent(object component)
        {
            if (component != null) {
                interiorComponents.Add(component);
            }
        }
    }
}
