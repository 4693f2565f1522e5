/*
 * Control surface of a backhoe arm: swing, boom, arm and bucket each take an input and report it
 * back, with position, local rotation and motion checks, plus aguilon mode, speed rate, enable
 * flag and blockers.
 */
namespace VehicleDynamics
{
    using UnityEngine;

    public interface IExcavator
    {
        bool AguilonMode { get; }
        void SetAguilonModeAlwaysActive(bool enable);
        void SetSwingInput(float input);
        void SetBoomInput(float input);
        void SetArmInput(float input);
        void SetBucketInput(float input);
        void SetAguilonMode(bool _enable);
        /// <summary>
        /// Has no getter, so the rate can't be read back through this interface.
        /// </summary>
        float SetSpeedRate { set; }
        float GetSwingInput();
        float GetBoomInput();
        float GetArmInput();
        float GetBucketInput();
        float BoomPosition { get; }
        float ArmPosition { get; }
        float BucketPosition { get; }
        float SwingPosition { get; }
        Quaternion SwingLocalRotation { get; }
        Quaternion BoomLocalRotation { get; }
        Quaternion ArmLocalRotation { get; }
        Quaternion BucketLocalRotation { get; }
        bool IsBoomMoving();
        bool IsArmMoving();
        bool IsSwingMoving();
        bool IsBucketMoving();
        bool Enabled { get; set; }
        void SetBlocked(object blocker, bool blocked);
    }
}
