// Plain stand-in for the vehicle physics library's data bus: stores and returns the integers set on it.
namespace VehiclePhysics
{
    public class DataBus
    {
        // Two channels (Input, Vehicle) of three values each.
        private readonly int[,] values = new int[2, 3];

        public int Get(int channel, int index)
        {
            return values[channel, index];
        }

        public void Set(int channel, int index, int value)
        {
            values[channel, index] = value;
        }
    }
}
