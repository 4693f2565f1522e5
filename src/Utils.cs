namespace VehicleDynamics
{
    using System;
    using VehiclePhysics;

    public static class Utils
    {
        public static bool IsEngineWorking(VehicleBase vehicle)
        {
            return vehicle.data.Get(Channel.Vehicle, VehicleData.EngineWorking) != 0;
        }

        /// <summary>
        /// Turns a value into the data bus's fixed-point integer: value times factor, rounded.
        /// </summary>
        public static int Float2ODBII(float value, float factor)
        {
            return (int)Math.Round(value * factor);
        }
    }
}
