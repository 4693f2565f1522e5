/*
 * Checks the excavator ignition block, which reacts to a wrong ignition. With the default settings
 * and the ignition on, blocking sets the handbrake input to 10000 and zeroes arm input, and
 * unblocking clears both. With the IgnitionBlock type, blocking instead keeps the Start status
 * from setting the key input.
 */
namespace VehicleDynamics.Tests
{
    using VehicleDynamics.Example;
    using VehiclePhysics;
    using Xunit;

    public class ExcavatorIgnitionBlockTests
    {
        /// <summary>
        /// Reads a value that the vehicle's controls wrote to the input channel of its data bus.
        /// </summary>
        private static int Input(Vehicle vehicle, int index)
        {
            return vehicle.VehicleBase.data.Get(Channel.Input, index);
        }

        [Fact]
        public void WrongIgnitionWithAKeyInBlocksTheTracksAndTheArm()
        {
            Vehicle vehicle = Program.BuildTrackedExcavatorLoader(new ExcavatorLoaderSettings());
            Program.SetEngine(vehicle, 1500, true);
            IExcavatorLoader loader = vehicle.GetInteriorComponent<IExcavatorLoader>();
            vehicle.GetInteriorComponent<IgnitionController>().SetStatus(IgnitionStatus.On);
            vehicle.GetInteriorComponent<IExcavatorIgnitionBlock>().SetBlocked(true);
            loader.SetBoomInput(1);
            // Both the tracks, through the handbrake, and the boom are held.
            Assert.Equal(10000, Input(vehicle, InputData.Handbrake));
            Assert.Equal(0f, loader.GetBoomInput());
        }

        [Fact]
        public void WrongIgnitionWaitsForAKeyAndLetsTheBackhoeGo()
        {
            Vehicle vehicle = Program.BuildBackhoeLoader(new ExcavatorSettings());
            Program.SetEngine(vehicle, 1500, true);
            vehicle.GetInteriorComponent<IBackhoeLoader>().SetSeatPosition(BackhoeLoader.SeatPositionType.back);
            IExcavator arm = vehicle.GetInteriorComponent<IExcavator>();
            IExcavatorIgnitionBlock block = vehicle.GetInteriorComponent<IExcavatorIgnitionBlock>();
            block.SetBlocked(true);
            arm.SetBoomInput(1);
            // With the ignition not yet on, blocking has no effect: there is no handbrake and the
            // boom input passes.
            Assert.Equal(0, Input(vehicle, InputData.Handbrake));
            Assert.Equal(1f, arm.GetBoomInput());

            vehicle.GetInteriorComponent<IgnitionController>().SetStatus(IgnitionStatus.On);
            // Blocking is set again after the ignition turns on, so the assertions below follow
            // this call.
            block.SetBlocked(true);
            arm.SetBoomInput(1);
            Assert.Equal(10000, Input(vehicle, InputData.Handbrake));
            Assert.Equal(0f, arm.GetBoomInput());
            block.SetBlocked(false);
            arm.SetBoomInput(1);
            Assert.Equal(0, Input(vehicle, InputData.Handbrake));
            Assert.Equal(1f, arm.GetBoomInput());
        }

        [Fact]
        public void IgnitionBlockKeepsTheKeyFromStartingTheEngine()
        {
            ExcavatorLoaderSettings settings = new ExcavatorLoaderSettings();
            settings.blockType = ExcavatorIgnitionBlock.BlockType.IgnitionBlock;
            Vehicle vehicle = Program.BuildTrackedExcavatorLoader(settings);
            IgnitionController ignition = vehicle.GetInteriorComponent<IgnitionController>();
            IExcavatorIgnitionBlock block = vehicle.GetInteriorComponent<IExcavatorIgnitionBlock>();
            block.SetBlocked(true);
            ignition.SetStatus(IgnitionStatus.Start);
            // While blocked, Start leaves the key input at 0, and this block type does not pull
            // the handbrake.
            Assert.Equal(0, Input(vehicle, InputData.Key));
            Assert.Equal(0, Input(vehicle, InputData.Handbrake));
            block.SetBlocked(false);
            ignition.SetStatus(IgnitionStatus.Start);
            // Unblocked, Start writes 1 to the key input and Off writes -1.
            Assert.Equal(1, Input(vehicle, InputData.Key));
            ignition.SetStatus(IgnitionStatus.Off);
            Assert.Equal(-1, Input(vehicle, InputData.Key));
        }
    }
}
