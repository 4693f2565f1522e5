/*
 * Sets the hydraulic rpm mode, accelerator and breakdown behaviour, updates idling and rpm
 * feedback, and reports idling state.
 */
namespace VehicleDynamics
{
    public interface IHydraulicRPMControl
    {
        bool IsIdling { get; }
        bool IsIdleModeActive { get; }
        void SetMode(HydraulicRPMControl.Mode newMode);
        void SetAccelerator(float value);
        void SetBreakdownBehaviour(bool enable);
        void UpdateIdlingMode(bool IdleMode);
        void UpdateHydraulicsRpmFeedback();
    }
}
