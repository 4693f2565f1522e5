/*
 * Checks which interior components each builder wires in. The tracked excavator loader has
 * hydraulic rpm control but no backhoe arm, backhoe seat or dumper. The backhoe loader has a seat
 * but neither hydraulic rpm control nor the excavator loader.
 */
namespace VehicleDynamics.Tests
{
    using VehicleDynamics.Example;
    using Xunit;

    public class VehicleTests
    {
        [Fact]
        public void EachVehicleGetsTheComponentsOfItsParts()
        {
            Vehicle excavatorLoader = Program.BuildTrackedExcavatorLoader(new ExcavatorLoaderSettings());
            Assert.NotNull(excavatorLoader.GetInteriorComponent<IHydraulicRPMControl>());
            Assert.Null(excavatorLoader.GetInteriorComponent<IExcavator>());
            Assert.Null(excavatorLoader.GetInteriorComponent<IBackhoeLoader>());
            Assert.Null(excavatorLoader.GetInteriorComponent<IDumper>());

            Vehicle backhoeLoader = Program.BuildBackhoeLoader(new ExcavatorSettings());
            Assert.Null(backhoeLoader.GetInteriorComponent<IHydraulicRPMControl>());
            Assert.Null(backhoeLoader.GetInteriorComponent<IExcavatorLoader>());
            Assert.NotNull(backhoeLoader.GetInteriorComponent<IBackhoeLoader>());
        }
    }
}
