/*
 * Checks the backhoe arm of a backhoe loader through IExcavator: speed-rate scaling, the engine
 * and enabled gates, blocking by several holders, and how inputs are stopped or softened against
 * contacts. xUnit builds a new instance for each test, so each test starts from a fresh vehicle
 * with the engine on, the seat at the back and a frame time of 0.1 s.
 */
namespace VehicleDynamics.Tests
{
    using UnityEngine;
    using VehicleDynamics.Example;
    using VehiclePhysics.Specialized;
    using Xunit;

    public class ExcavatorTests
    {
        private readonly Vehicle backhoeLoader = Program.BuildBackhoeLoader(new ExcavatorSettings());
        private readonly IExcavator arm;
        private readonly ExcavatorLoaderControl control;

        public ExcavatorTests()
        {
            Program.SetEngine(backhoeLoader, 1500, true);
            // The back seat is what enables the backhoe arm; without it every input would read
            // zero.
            backhoeLoader.GetInteriorComponent<IBackhoeLoader>().SetSeatPosition(BackhoeLoader.SeatPositionType.back);
            arm = backhoeLoader.GetInteriorComponent<IExcavator>();
            control = backhoeLoader.VehicleBase.GetComponent<ExcavatorLoaderControl>();
            // Sets the step of the contact compression, so each call below adds 0.1 times the
            // input's magnitude.
            Time.deltaTime = 0.1f;
        }

        [Fact]
        public void ArmInputsFollowTheSpeedRateWithTheBucketInverted()
        {
            arm.SetSpeedRate = 0.5f;
            arm.SetSwingInput(1);
            arm.SetBucketInput(1);
            Assert.Equal(0.5f, arm.GetSwingInput());
            // The bucket input comes out with its sign flipped: 1 times 0.5 reads back as -0.5.
            Assert.Equal(-0.5f, arm.GetBucketInput());
        }

        [Fact]
        public void ArmMovesOnlyWithTheEngineOnAndWhileEnabled()
        {
            Program.SetEngine(backhoeLoader, 1500, false);
            arm.SetBoomInput(1);
            Assert.Equal(0f, arm.GetBoomInput());
            Program.SetEngine(backhoeLoader, 1500, true);
            arm.Enabled = false;
            arm.SetBoomInput(1);
            Assert.Equal(0f, arm.GetBoomInput());
        }

        [Fact]
        public void ArmStaysBlockedUntilTheLastBlockerLetsGo()
        {
            object first = new object();
            object second = new object();
            // Any object can hold a block, and the arm stays blocked while at least one holder has
            // not released it.
            arm.SetBlocked(first, true);
            arm.SetBlocked(second, true);
            arm.SetBlocked(first, false);
            arm.SetArmInput(1);
            Assert.Equal(0f, arm.GetArmInput());
            arm.SetBlocked(second, false);
            arm.SetArmInput(1);
            Assert.Equal(1f, arm.GetArmInput());
        }

        [Fact]
        public void InputTowardAContactIsStoppedOrSoftenedPerJoint()
        {
            Program.Touch(backhoeLoader, new Vector3(1, 0, 0));
            arm.SetSwingInput(-1);
            Assert.Equal(0f, arm.GetSwingInput());
            // The swing still reports moving even though its input toward the contact was zeroed.
            Assert.True(arm.IsSwingMoving());
            arm.SetSwingInput(1);
            arm.SetBoomInput(-1);
            Assert.Equal(1f, arm.GetSwingInput());
            Assert.Equal(-1f, arm.GetBoomInput());

            // A contact below: the compression starts at 0.01 and grows by |input| * deltaTime a call; the boom
            // takes it squared, the arm and the (inverted) bucket as it is.
            Program.Touch(backhoeLoader, new Vector3(0, 1, 0));
            Assert.Equal(100f, control.boomInputGravity);
            arm.SetBoomInput(-1);
            // Trace: 0.01 + 1 × 0.1 = 0.11, and squared that is 0.0121. The next boom call gives
            // 0.21² = 0.0441, the arm call reaches 0.31 and the bucket call 0.41, so one
            // compression value is shared by all three joints.
            Assert.Equal(-0.0121f, arm.GetBoomInput(), 4);
            arm.SetBoomInput(-1);
            Assert.Equal(-0.0441f, arm.GetBoomInput(), 4);
            arm.SetArmInput(-1);
            Assert.Equal(-0.31f, arm.GetArmInput(), 4);
            arm.SetBucketInput(1);
            Assert.Equal(-0.41f, arm.GetBucketInput(), 4);
            arm.SetBoomInput(1);
            // Input away from the contact passes whole.
            Assert.Equal(1f, arm.GetBoomInput());

            Program.Touch(backhoeLoader, Vector3.zero);
            // Clearing the contacts restores the boom's input gravity to 3 and lifts the
            // softening.
            Assert.Equal(3f, control.boomInputGravity);
            arm.SetBoomInput(-1);
            Assert.Equal(-1f, arm.GetBoomInput());

            Program.Touch(backhoeLoader, new Vector3(0, 1, 0));
            arm.SetBoomInput(-1);
            // A new contact restarts the compression at 0.01, so the first call gives 0.0121
            // again.
            Assert.Equal(-0.0121f, arm.GetBoomInput(), 4);
        }

        [Fact]
        public void InputIntoAContactNeedsTheEngineOnAndNoBlocker()
        {
            Program.Touch(backhoeLoader, new Vector3(0, 1, 0));
            Program.SetEngine(backhoeLoader, 1500, false);
            arm.SetBoomInput(-1);
            arm.SetArmInput(-1);
            arm.SetBucketInput(1);
            Assert.Equal(0f, arm.GetBoomInput());
            Assert.Equal(0f, arm.GetArmInput());
            Assert.Equal(0f, arm.GetBucketInput());

            Program.SetEngine(backhoeLoader, 1500, true);
            // The test instance itself serves as the blocker.
            arm.SetBlocked(this, true);
            arm.SetBoomInput(-1);
            Assert.Equal(0f, arm.GetBoomInput());
        }
    }
}
