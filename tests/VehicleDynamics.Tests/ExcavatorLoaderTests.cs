/*
 * Checks how the tracked excavator loader filters joint inputs against contacts set through
 * Program.Touch and against its settings. It reads back the kept inputs through IExcavatorLoader
 * and the changed fields on the stub ExcavatorLoaderControl.
 */
namespace VehicleDynamics.Tests
{
    using UnityEngine;
    using VehicleDynamics.Example;
    using VehiclePhysics;
    using VehiclePhysics.Specialized;
    using Xunit;

    public class ExcavatorLoaderTests
    {
        /// <summary>
        /// The engine runs, so a zero input below comes from a contact, a setting or the tracks,
        /// not from the engine being off.
        /// </summary>
        private static Vehicle Build(ExcavatorLoaderSettings settings)
        {
            Vehicle vehicle = Program.BuildTrackedExcavatorLoader(settings);
            Program.SetEngine(vehicle, 1500, true);
            return vehicle;
        }

        [Fact]
        public void SwingTowardAContactIsStopped()
        {
            Vehicle vehicle = Build(new ExcavatorLoaderSettings());
            IExcavatorLoader loader = vehicle.GetInteriorComponent<IExcavatorLoader>();
            Program.Touch(vehicle, new Vector3(1, 0, 0));
            // With the contact along +x, swing input -1 is cut to zero and +1 passes unchanged.
            loader.SetSwingInput(-1);
            Assert.Equal(0f, loader.GetSwingInput());
            loader.SetSwingInput(1);
            Assert.Equal(1f, loader.GetSwingInput());
        }

        [Fact]
        public void ContactsStopTheBoomOnlyInAguilonModeOrWhenTheSettingsForceIt()
        {
            Vehicle vehicle = Build(new ExcavatorLoaderSettings());
            IExcavatorLoader loader = vehicle.GetInteriorComponent<IExcavatorLoader>();
            ExcavatorLoaderControl control = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();
            Program.Touch(vehicle, new Vector3(0, 1, 0));
            // A contact below raises the rear bucket's input gravity from 3 to 100; clearing the
            // contact restores 3.
            Assert.Equal(100f, control.rearBucketInputGravity);
            loader.SetBoomInput(-1);
            // Outside aguilon mode, the contact below does not stop the boom.
            Assert.Equal(-1f, loader.GetBoomInput());
            loader.SetAguilonMode(true);
            loader.SetBoomInput(-1);
            Assert.Equal(0f, loader.GetBoomInput());
            // The boom still reports moving even though its input was zeroed.
            Assert.True(loader.IsBoomMoving());
            Program.Touch(vehicle, Vector3.zero);
            Assert.Equal(3f, control.rearBucketInputGravity);
            loader.SetBoomInput(-1);
            Assert.Equal(-1f, loader.GetBoomInput());

            ExcavatorLoaderSettings forced = new ExcavatorLoaderSettings();
            // Forcing aguilon mode in the settings stops the boom without a call to
            // SetAguilonMode.
            forced.isAguilonModeAlwaysActive = true;
            vehicle = Build(forced);
            loader = vehicle.GetInteriorComponent<IExcavatorLoader>();
            Program.Touch(vehicle, new Vector3(0, 1, 0));
            loader.SetBoomInput(-1);
            Assert.Equal(0f, loader.GetBoomInput());
        }

        [Fact]
        public void LevelCylinderChecksTheArmAlongTheSwingJoint()
        {
            ExcavatorLoaderSettings settings = new ExcavatorLoaderSettings();
            settings.isAguilonModeAlwaysActive = true;
            Vehicle vehicle = Build(settings);
            IExcavatorLoader loader = vehicle.GetInteriorComponent<IExcavatorLoader>();
            Program.Touch(vehicle, new Vector3(0, 0, 1));
            loader.SetArmInput(-1);
            Assert.Equal(-1f, loader.GetArmInput());

            // The same settings object is reused, so the second vehicle has both aguilon mode
            // forced and the level cylinder.
            settings.usesLevelCylinder = true;
            vehicle = Build(settings);
            loader = vehicle.GetInteriorComponent<IExcavatorLoader>();
            // The level cylinder setting turns on the control's auto leveling.
            Assert.True(vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>().autoLeveling);
            Program.Touch(vehicle, new Vector3(0, 0, 1));
            loader.SetArmInput(-1);
            Assert.Equal(0f, loader.GetArmInput());
        }

        [Fact]
        public void FrontBucketIsLockedWhileTheTracksMoveAndSplitIntoPedals()
        {
            ExcavatorLoaderSettings settings = new ExcavatorLoaderSettings();
            settings.areTracksBlockingBucketOpening = true;
            Vehicle vehicle = Build(settings);
            IExcavatorLoader loader = vehicle.GetInteriorComponent<IExcavatorLoader>();
            // A speed of 500 on the vehicle channel counts as moving tracks, so the opening input
            // is dropped.
            vehicle.VehicleBase.data.Set(Channel.Vehicle, VehicleData.Speed, 500);
            loader.SetFrontBucketInput(0.7f);
            Assert.Equal(0f, loader.GetFrontBucketInput());

            vehicle.VehicleBase.data.Set(Channel.Vehicle, VehicleData.Speed, 0);
            loader.SetFrontBucketInput(0.7f);
            // At rest the signed input splits into two pedals: a positive value goes to the open
            // pedal, and a negative one goes to the close pedal as a positive amount.
            Assert.Equal(0.7f, loader.GetOpenBucketPedal());
            Assert.Equal(0f, loader.GetCloseBucketPedal());
            loader.SetFrontBucketInput(-0.7f);
            Assert.Equal(0f, loader.GetOpenBucketPedal());
            Assert.Equal(0.7f, loader.GetCloseBucketPedal());
        }
    }
}
