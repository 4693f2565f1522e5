/*
 * Control surface of an excavator loader arm with a front and a rear bucket: swing, boom, arm and
 * each bucket take an input and report it back, with positions, local rotations and motion checks,
 * plus bucket pedals, aguilon mode, speed rate, enable flag and blockers.
 */
namespace VehicleDynamics
{
    using UnityEngine;

    public interface IExcavatorLoader
    {
        bool AguilonMode { get; }
        void SetSwingInput(float input);
        void SetBoomInput(float input);
        void SetArmInput(float input);
        void SetRearBucketInput(float input);
        void SetFrontBucketInput(float input);
        void SetAguilonMode(bool _enable);
        /// <summary>
        /// Write-only, as in IExcavator.
        /// </summary>
        float SetSpeedRate { set; }
        float GetSwingInput();
        float GetBoomInput();
        float GetArmInput();
        float GetRearBucketInput();
        float GetFrontBucketInput();
        float BoomPosition { get; }
        float ArmPosition { get; }
        float FrontBucketPosition { get; }
        float RearBucketPosition { get; }
        float SwingPosition { get; }
        float GetOpenBucketPedal();
        float GetCloseBucketPedal();
        Quaternion SwingLocalRotation { get; }
        Quaternion BoomLocalRotation { get; }
        Quaternion ArmLocalRotation { get; }
        Quaternion FrontBucketLocalRotation { get; }
        Quaternion RearBucketLocalRotation { get; }
        bool IsBoomMoving();
        bool IsArmMoving();
        bool IsSwingMoving();
        bool IsBucketMoving();
        bool IsBucketOpening();
        bool Enabled { get; set; }
        /// <summary>
        /// Same signature as in IIgnitionController and ITracks, so one blocker object can be
        /// passed to each.
        /// </summary>
        void SetBlocked(object blocker, bool blocked);
    }
}
