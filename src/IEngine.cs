/*
 * Engine rpm, its idle and max bounds, and running state.
 */
namespace VehicleDynamics
{
    public interface IEngine
    {
        float Rpm();
        float IdleRpm { get; }
        float MaxRpm { get; }
        bool IsWorking();
    }
}
