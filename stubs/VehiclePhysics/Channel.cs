// Plain stand-in for the vehicle physics library's data bus channels.
namespace VehiclePhysics
{
    public static class Channel
    {
        public const int Input = 0;
        public const int Vehicle = 1;
    }
}
