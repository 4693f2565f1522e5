// Plain stand-in for the vehicle physics library's energy provider: the host sets the sensor.
namespace VehiclePhysics
{
    public class EnergyProvider
    {
        public float sensorDeliveredEnergy;
        public float maxEnergy;
    }
}
