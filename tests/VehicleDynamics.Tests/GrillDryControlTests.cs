/*
 * Checks that the tracked excavator loader's grill dryer reports the state last set, first on and
 * then off.
 */
namespace VehicleDynamics.Tests
{
    using VehicleDynamics.Example;
    using Xunit;

    public class GrillDryControlTests
    {
        [Fact]
        public void DryerStateIsKept()
        {
            IGrillDryControl dryer = Program.BuildTrackedExcavatorLoader(new ExcavatorLoaderSettings())
                .GetInteriorComponent<IGrillDryControl>();
            dryer.SetDryer(true);
            Assert.True(dryer.GrillsAreDrying());
            dryer.SetDryer(false);
            Assert.False(dryer.GrillsAreDrying());
        }
    }
}
