// Plain stand-in for the vehicle physics library's vehicle values on the data bus; the host sets them.
namespace VehiclePhysics
{
    public static class VehicleData
    {
        public const int Speed = 0;
        public const int EngineRpm = 1;
        public const int EngineWorking = 2;
    }
}
