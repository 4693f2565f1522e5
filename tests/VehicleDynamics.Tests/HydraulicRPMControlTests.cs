/*
 * Checks how the hydraulic rpm control sets the physics' fast idle rpm from its mode, breakdown
 * flag, idling timer and hydraulic load. Each test gets a fresh vehicle at 1500 rpm, an energy
 * provider with maxEnergy 100 whose delivered energy the test sets as the load, and an unscaled
 * frame time of 1 s per idling update.
 */
namespace VehicleDynamics.Tests
{
    using UnityEngine;
    using VehicleDynamics.Example;
    using VehiclePhysics;
    using VehiclePhysics.Specialized;
    using Xunit;

    public class HydraulicRPMControlTests
    {
        private readonly Vehicle vehicle = Program.BuildTrackedExcavatorLoader(new ExcavatorLoaderSettings());
        private readonly VPHydraulicTrackedVehicleController physics;
        private readonly EnergyProvider energy;
        private readonly IHydraulicRPMControl rpmControl;

        public HydraulicRPMControlTests()
        {
            Program.SetEngine(vehicle, 1500, true);
            physics = (VPHydraulicTrackedVehicleController)vehicle.VehicleBase;
            // The stub hands back the provider it owns, so a load set on it here reaches the
            // control.
            energy = (EnergyProvider)physics.GetInternalObject(typeof(EnergyProvider));
            energy.maxEnergy = 100;
            rpmControl = vehicle.GetInteriorComponent<IHydraulicRPMControl>();
            Time.unscaledDeltaTime = 1;
        }

        private void IdleUnloadedForFourSeconds()
        {
            for (int second = 0; second < 4; second++) {
                rpmControl.UpdateIdlingMode(true);
            }
        }

        [Fact]
        public void EcoModeSetsFastIdle()
        {
            rpmControl.SetMode(HydraulicRPMControl.Mode.ECO);
            Assert.Equal(1600f, physics.fastIdleRpm);
        }

        [Fact]
        public void IdlingOverridesBreakdownWhichOverridesTheMode()
        {
            // Expected values: HIGH_POWER gives 1950, breakdown gives 1600 over any mode, and
            // idling gives 1400 over both. Dropping idling, then breakdown, falls back through
            // 1600 to 1950.
            rpmControl.SetMode(HydraulicRPMControl.Mode.HIGH_POWER);
            Assert.Equal(1950f, physics.fastIdleRpm);
            rpmControl.SetBreakdownBehaviour(true);
            Assert.Equal(1600f, physics.fastIdleRpm);
            IdleUnloadedForFourSeconds();
            Assert.Equal(1400f, physics.fastIdleRpm);
            rpmControl.UpdateIdlingMode(false);
            Assert.Equal(1600f, physics.fastIdleRpm);
            rpmControl.SetBreakdownBehaviour(false);
            Assert.Equal(1950f, physics.fastIdleRpm);
        }

        [Fact]
        public void ModeChangeIsIgnoredWithTheEngineOff()
        {
            Program.SetEngine(vehicle, 0, false);
            rpmControl.SetMode(HydraulicRPMControl.Mode.ECO);
            rpmControl.SetBreakdownBehaviour(false);
            // 1900 is the default mode's fast idle, as the unloaded feedback case shows; with the
            // engine off, neither call changes it.
            Assert.Equal(1900f, physics.fastIdleRpm);
        }

        [Fact]
        public void IdlesOnlyAfterMoreThanThreeSecondsUnloadedAndStopsUnderLoad()
        {
            for (int second = 0; second < 3; second++) {
                rpmControl.UpdateIdlingMode(true);
            }
            // Three one-second updates are not enough, since idling needs more than three seconds
            // without load.
            Assert.False(rpmControl.IsIdling);
            rpmControl.UpdateIdlingMode(true);
            Assert.True(rpmControl.IsIdling);
            Assert.Equal(1400f, physics.fastIdleRpm);

            // Half of maxEnergy counts as load and ends idling at once, back to the mode's 1900.
            energy.sensorDeliveredEnergy = 50;
            rpmControl.UpdateIdlingMode(true);
            Assert.False(rpmControl.IsIdling);
            Assert.Equal(1900f, physics.fastIdleRpm);
        }

        [Fact]
        public void FeedbackHoldsFastIdleByLoadAndModeUnlessBrokenDown()
        {
            energy.sensorDeliveredEnergy = 50;
            rpmControl.UpdateHydraulicsRpmFeedback();
            // A load of 50 out of 100 lowers the default mode's 1900 to 1800, and with no load it
            // returns to 1900.
            Assert.Equal(1800f, physics.fastIdleRpm);
            energy.sensorDeliveredEnergy = 0;
            rpmControl.UpdateHydraulicsRpmFeedback();
            Assert.Equal(1900f, physics.fastIdleRpm);
            rpmControl.SetMode(HydraulicRPMControl.Mode.HIGH_POWER);
            rpmControl.UpdateHydraulicsRpmFeedback();
            Assert.Equal(1950f, physics.fastIdleRpm);

            rpmControl.SetBreakdownBehaviour(true);
            energy.sensorDeliveredEnergy = 50;
            rpmControl.UpdateHydraulicsRpmFeedback();
            // When broken down, the feedback gives 1600 whatever the load.
            Assert.Equal(1600f, physics.fastIdleRpm);
        }

        [Fact]
        public void ThrottleIsSentScaledBy10000()
        {
            rpmControl.SetAccelerator(0.5f);
            // The accelerator goes on the bus as an integer times 10000, so 0.5 gives 5000.
            Assert.Equal(5000, physics.data.Get(Channel.Input, InputData.Throttle));
        }
    }
}
