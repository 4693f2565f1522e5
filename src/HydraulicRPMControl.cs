namespace VehicleDynamics
{
    using UnityEngine;
    using VehiclePhysics;
    using VehiclePhysics.Specialized;

    /** 
     * Class for handling the hydraulic controller RPM behaviour
     **/
    public class HydraulicRPMControl : IHydraulicRPMControl, IVehiclePhysicsReliant, IInternalObjectReliant
    {
        Mode currentMode = Mode.POWER;
        bool breakdown;
        float timeToIdling;

        public bool IsIdling { get; private set; }
        public bool IsIdleModeActive { get; private set; }
        private VPHydraulicTrackedVehicleController VPvehicle;
        private EnergyProvider energyProvider;

        public enum Mode
        {
            ECO,
            POWER,
            HIGH_POWER
        }

        /// <summary>
        /// Mode changes are ignored while the engine is off, so the stored mode stays as it was.
        /// </summary>
        public void SetMode(Mode newMode)
        {            
            if (Utils.IsEngineWorking(VPvehicle))
            {                
                Mode lastMode = currentMode;
                currentMode = newMode;
                if (lastMode != currentMode)
                    OnModeChanged();
            }
        }

        public void SetAccelerator(float value)
        {                        
            // The throttle is sent to the physics as a fixed-point value scaled by 10000.
            VPvehicle.data.Set(Channel.Input, InputData.Throttle, Utils.Float2ODBII(value, 10000.0f));                        
        }

        /**
         *  \brief Sets if the breakdown fast idle mode
         *  \param[in] enable If true sets breakdown behaviour, false resumes normal operation
         **/
        public void SetBreakdownBehaviour(bool enable)
        {
            breakdown = enable;
            OnModeChanged();
        }
        /**
         * \brief updates if the Idling mode when idle mode switch is on or off
         * \param[in] IdleMode must be true if Idle Mode switch is on
        **/
        public void UpdateIdlingMode(bool IdleMode)
        {
            if (IsIdleModeActive != IdleMode)
            {                
                IsIdleModeActive = IdleMode;
            }

            // if hydraulic engine isn't working
            if (!AreHydraulicsWorking() && IdleMode)
            {
                timeToIdling += Time.unscaledDeltaTime;
            }
            else
            {
                timeToIdling = 0;
                if (IsIdling)
                {
                    IsIdling = false; 
                    OnModeChanged();

                }
            }

            // After 3 seconds without load the engine drops to idle rpm.
            if (timeToIdling > 3.0f && !IsIdling)
            {
                IsIdling = true;
                OnModeChanged();
            }

        }
     
        /**
         * \brief updates the hydraulic system rpm feedback
      **/
        public void UpdateHydraulicsRpmFeedback()
        {
            // skip while the breakdown behaviour overrides the feedback
            if (breakdown)
                return;
            // Under load fast idle is held at 1800; while unloaded and not idling it goes back to
            // the mode's rpm.
            if (AreHydraulicsWorking())
            {
                VPvehicle.fastIdleRpm = 1800.0f;
                return;
            }
            if (!IsIdling)
                OnModeChanged();
        }

        private bool AreHydraulicsWorking()
        {
            // Counts as working above 1% of max energy. A max energy of zero gives NaN or infinity
            // here.
            return (energyProvider.sensorDeliveredEnergy / energyProvider.maxEnergy > 0.01f);
        }
        /**
        * \brief sets minimum rpm value to each state 
        **/
        void OnModeChanged()
        {
            // Priority: idling 1400, then breakdown 1600, then the mode setting.
            if (IsIdling)
            {
                VPvehicle.fastIdleRpm = 1400.0f;
                return;
            }                

            if (breakdown)
            {
                VPvehicle.fastIdleRpm = 1600.0f;
                return;
            }
            
            switch (currentMode)
            {
                case Mode.ECO:                    
                    VPvehicle.fastIdleRpm = 1600.0f;
                    break;
                case Mode.POWER:                    
                    VPvehicle.fastIdleRpm = 1900.0f;
                    break;
                case Mode.HIGH_POWER:
                    VPvehicle.fastIdleRpm = 1950.0f;
                    break;                    
            }            
        }

        public void SetVehiclePhysics(VehicleBase vehiclebase)
        {
            // The cast throws unless the vehicle is a hydraulic tracked controller.
            VPvehicle = (VPHydraulicTrackedVehicleController)vehiclebase;
            GetInternalObject();
        }

        public void GetInternalObject()
        {
            energyProvider = VPvehicle.GetInternalObject(typeof(EnergyProvider)) as EnergyProvider;
        }

    }
}
