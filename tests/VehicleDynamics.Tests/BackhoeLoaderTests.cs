/*
 * Checks the backhoe loader's seat switch on a freshly built vehicle: the backhoe arm starts
 * disabled, moving the seat back enables it, disables the loader arm and reparents the first cargo
 * transform under an object named "Back anchor", and moving it front reverses all three.
 */
namespace VehicleDynamics.Tests
{
    using UnityEngine;
    using VehicleDynamics.Example;
    using Xunit;

    public class BackhoeLoaderTests
    {
        [Fact]
        public void SeatSwitchesTheArmsAndMovesTheCargoBackAndForth()
        {
            Vehicle vehicle = Program.BuildBackhoeLoader(new ExcavatorSettings());
            IBackhoeLoader seat = vehicle.GetInteriorComponent<IBackhoeLoader>();
            IWheelLoader loaderArm = vehicle.GetInteriorComponent<IWheelLoader>();
            IExcavator backhoeArm = vehicle.GetInteriorComponent<IExcavator>();
            // The name of this transform's parent is how the test sees which anchor the seat
            // attached the cargo to.
            Transform cargo = vehicle.GetComponentInChildren<CargoManager>().cargo[0];
            Assert.False(backhoeArm.Enabled);

            seat.SetSeatPosition(BackhoeLoader.SeatPositionType.back);
            Assert.Equal("Back anchor", cargo.parent.gameObject.name);
            Assert.False(loaderArm.ArmEnabled);
            Assert.True(backhoeArm.Enabled);

            seat.SetSeatPosition(BackhoeLoader.SeatPositionType.front);
            Assert.Equal("Front anchor", cargo.parent.gameObject.name);
            Assert.True(loaderArm.ArmEnabled);
            Assert.False(backhoeArm.Enabled);
        }
    }
}
