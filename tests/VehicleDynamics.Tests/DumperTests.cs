/*
 * Checks that the dump truck's dumper sets the dump body control's rate from engine rpm and passes
 * the input through only while the engine runs.
 */
namespace VehicleDynamics.Tests
{
    using VehicleDynamics.Example;
    using VehiclePhysics.Specialized;
    using Xunit;

    public class DumperTests
    {
        [Fact]
        public void DumpRateIsBoostedByEngineSpeed()
        {
            Vehicle truck = Program.BuildDumpTruck();
            Program.SetEngine(truck, 1500, true);
            truck.GetInteriorComponent<IDumper>().SetDumpInput(0.8f);
            DumperControl control = truck.VehicleBase.GetComponent<DumperControl>();
            // 1500 rpm is halfway from 800 to 2200 rpm, and 1.2 is halfway from the 1.0 and 1.4
            // that the next test expects at those speeds.
            Assert.Equal(1.2f, control.rate, 3);
            Assert.Equal(0.8f, control.input);
        }

        [Fact]
        public void DumpRateRunsFromIdleToMaxWithoutCompoundingAndInputNeedsTheEngine()
        {
            Vehicle truck = Program.BuildDumpTruck();
            IDumper dumper = truck.GetInteriorComponent<IDumper>();
            DumperControl control = truck.VehicleBase.GetComponent<DumperControl>();
            Program.SetEngine(truck, 800, true);
            dumper.SetDumpInput(1);
            Assert.Equal(1f, control.rate, 3);
            Program.SetEngine(truck, 2200, false);
            dumper.SetDumpInput(1);
            // Repeating the call must leave the rate at 1.4 rather than raising it again.
            dumper.SetDumpInput(1);
            Assert.Equal(1.4f, control.rate, 3);
            Assert.Equal(0f, control.input);
        }
    }
}
