// Plain stand-in for the vehicle physics library's input values on the data bus.
namespace VehiclePhysics
{
    public static class InputData
    {
        public const int Throttle = 0;
        public const int Handbrake = 1;
        public const int Key = 2;
    }
}
