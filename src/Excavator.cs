/*
 * Filters operator inputs for an excavator's swing, boom, arm and bucket before writing them to an
 * ExcavatorLoaderControl on the vehicle base. SetVehicle must run first: it caches the control,
 * the engine and the joints' initial input gravity, and subscribes to every CollisionChecker. On
 * each collision event the checkers' directions are averaged into collisionDirection. The input
 * setters convert that direction into each joint's local space to stop or soften motion toward the
 * obstacle. Any input also needs a working engine, the arm enabled and no registered blocker.
 */
namespace VehicleDynamics {
    using UnityEngine;
    using VehiclePhysics.Specialized;
    using System;
    using System.Collections.Generic;

    public partial class Excavator: IExcavator, IVehicleReliant
    {
        private ExcavatorLoaderControl excavatorControl;
        private IEngine engine;
        /// <summary>
        /// Records whether collision friction is applied, so CollisionFriction writes gravity
        /// values only when this changes.
        /// </summary>
        private bool IsColliding;
        /// <summary>
        /// Each object currently blocking the arm; the arm counts as blocked while the list is
        /// non-empty.
        /// </summary>
        private List<object> blockersList;
        /// <summary>
        /// These flags are set when the last setter call for that joint met an obstacle, so the
        /// IsXMoving checks report movement even when the written input is zero or scaled down.
        /// </summary>
        private bool AguilonActivatedInBucket;
        private bool AguilonActivatedInBoom;
        private bool AguilonActivatedInArm;
        private bool AguilonActivatedInSwing;
        private float _speedRate = 1;
        private bool enabled = true;
        private bool isBlocked;
        /// <summary>
        /// Shared by boom, arm and bucket. It is set to 0.01 when a collision starts and raised by
        /// every blocked-direction call, so several blocked joints ramp it up together.
        /// </summary>
        private float hydraulicsCompression = 1;
        /// <summary>
        /// Gravity values read in SetVehicle and written back when a collision ends.
        /// </summary>
        private float initialSwingGravityFactor;
        private float initialArmGravityFactor;
        private float initialBoomGravityFactor;
        private float initialFrontBucketGravityFactor;

        public bool AguilonMode { get; private set; }
        private bool isAguilonModeAlwaysActive;
        private CollisionChecker[] collisionCheckers;
        private Vector3 collisionDirection;

        public void SetVehicle(Vehicle vehicle)
        {
            blockersList = new List<object>();
            excavatorControl = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();
            initialSwingGravityFactor = excavatorControl.swingInputGravity;
            initialArmGravityFactor = excavatorControl.armInputGravity;
            initialBoomGravityFactor = excavatorControl.boomInputGravity;
            initialFrontBucketGravityFactor = excavatorControl.frontBucketInputGravity;
            engine = vehicle.GetInteriorComponent<IEngine>();
            // The true argument also returns checkers on inactive objects.
            collisionCheckers = vehicle.VehicleBase.GetComponentsInChildren<CollisionChecker>(true);
            foreach (CollisionChecker checker in collisionCheckers) {
                checker.OnCollision += OnCollision;
            }
        }

        public void SetAguilonModeAlwaysActive(bool enable)
        {
            isAguilonModeAlwaysActive = enable;
        }

        public void SetSwingInput(float input)
        {
            input *= _speedRate;
            AguilonActivatedInSwing = false;
            // Components of 0.1 or less are zeroed, so slight contact doesn't stop the swing.
            // Motion is refused only when the input and local x have opposite signs. With a
            // collision x of -0.5 and an input of 0.8, swingInput becomes 0 and the swing is
            // marked active.
            var localCollisionDirection = RoundToZero(excavatorControl.swingJoint.transform.InverseTransformDirection(collisionDirection));
            if ((input > 0 && localCollisionDirection.x >= 0)
                || (input < 0 && localCollisionDirection.x <= 0)
                || input == 0) {
                excavatorControl.swingInput = (IsOn() && enabled && !isBlocked) ? input : 0;
            } else {
                excavatorControl.swingInput = 0;
                AguilonActivatedInSwing = true;
            }
        }

        public void SetBoomInput(float input)
        {
            input *= _speedRate;
            AguilonActivatedInBoom = false;
            var localCollisionDirection = RoundToZero(excavatorControl.boomJoint.transform.InverseTransformDirection(collisionDirection));
            // Boom, arm and bucket test local y instead of x. Blocked-branch example: compression
            // 0.01, input 1 and deltaTime 0.02 give a factor of 0.03, so the boom gets 1 × 0.03² =
            // 0.0009 where the arm would get 0.03.
            if ((input < 0 && localCollisionDirection.y <= 0)
                || (input > 0 && localCollisionDirection.y >= 0)
                || input == 0) {
                excavatorControl.boomInput = (IsOn() && enabled && !isBlocked) ? input : 0;
            } else {
                // Pushing the boom into an obstacle is softened rather than stopped: the squared
                // compression factor makes it start near zero and ramp back up the longer the
                // input is held.
                excavatorControl.boomInput = (IsOn() && enabled && !isBlocked) ? input * Mathf.Pow(HydraulicCompresionFactor(input), 2) : 0;
                AguilonActivatedInBoom = true;
            }
        }

        public void SetArmInput(float input)
        {
            input *= _speedRate;
            AguilonActivatedInArm = false;
            var localCollisionDirection = RoundToZero(excavatorControl.armJoint.transform.InverseTransformDirection(collisionDirection));
            if ((input < 0 && localCollisionDirection.y <= 0)
                || (input > 0 && localCollisionDirection.y >= 0)
                || input == 0) {
                excavatorControl.armInput = (IsOn() && enabled && !isBlocked) ? input : 0;
            } else {
                // The arm uses the compression factor unsquared, so it recovers faster than the
                // boom.
                excavatorControl.armInput = (IsOn() && enabled && !isBlocked) ? input * HydraulicCompresionFactor(input) : 0;
                AguilonActivatedInArm = true;
            }
        }

        public void SetBucketInput(float input)
        {
            input = -input; //Bucket input is inverted
            // The negation happens before the speed rate and the collision test, so the y-sign
            // rule applies to the inverted value.
            input *= _speedRate;
            AguilonActivatedInBucket = false;
            var localCollisionDirection = RoundToZero(excavatorControl.frontBucketJoint.transform.InverseTransformDirection(collisionDirection));
            if ((input < 0 && localCollisionDirection.y <= 0)
                || (input > 0 && localCollisionDirection.y >= 0)
                || input == 0) {
                excavatorControl.frontBucketInput = (IsOn() && enabled && !isBlocked) ? input : 0;
            } else {
                excavatorControl.frontBucketInput = (IsOn() && enabled && !isBlocked) ? input * HydraulicCompresionFactor(input) : 0;
                AguilonActivatedInBucket = true;
            }
        }

        public void SetAguilonMode(bool _enable)
        {
            AguilonMode = _enable;
        }

        /// <summary>
        /// Write-only from outside. The value multiplies every joint input at the start of each
        /// setter; 0.5 halves them.
        /// </summary>
        public float SetSpeedRate {
            set {
                _speedRate = value;
            }
            private get  {
                return _speedRate;
            }
        }

        public float GetSwingInput()
        {
            return excavatorControl.swingInput;
        }

        public float GetBoomInput()
        {
            return excavatorControl.boomInput;
        }

        public float GetArmInput()
        {
            return excavatorControl.armInput;
        }

        public float GetBucketInput()
        {
            return excavatorControl.frontBucketInput;
        }

        private bool IsOn()
        {
            return engine.IsWorking();
        }

        public float BoomPosition {
            get {
                return excavatorControl.boomPosition;
            }
        }

        public float ArmPosition {
            get {
                return excavatorControl.armPosition;
            }
        }

        public float BucketPosition {
            get {
                return excavatorControl.frontBucketPosition;
            }
        }

        public float SwingPosition {
            get {
                return excavatorControl.swingPosition;
            }
        }

        public Quaternion SwingLocalRotation
        {
            get {
                return excavatorControl.swingJoint.transform.localRotation;
            }
        }
            
        public Quaternion BoomLocalRotation
        {
            get {
                return excavatorControl.boomJoint.transform.localRotation;
            }
        }

        public Quaternion ArmLocalRotation
        {
            get {
                return excavatorControl.armJoint.transform.localRotation;
            }
        }

        public Quaternion BucketLocalRotation
        {
            get {
                return excavatorControl.frontBucketJoint.transform.localRotation;
            }
        }

        /// <summary>
        /// 0.05 is the dead band on the written input. The Aguilon flag also counts a joint held
        /// against an obstacle as moving.
        /// </summary>
        public bool IsBoomMoving()
        {
            return (Math.Abs(excavatorControl.boomInput) >= 0.05f) || AguilonActivatedInBoom;
        }

        public bool IsArmMoving()
        {
            return (Math.Abs(excavatorControl.armInput) >= 0.05f) || AguilonActivatedInArm;
        }

        public bool IsSwingMoving()
        {
            return (Math.Abs(excavatorControl.swingInput) >= 0.05f) || AguilonActivatedInSwing;
        }

        public bool IsBucketMoving()
        {
            return (Math.Abs(excavatorControl.frontBucketInput) >= 0.05f) || AguilonActivatedInBucket;
        }

        /// <summary>
        /// The always-active setting overrides the AguilonMode flag.
        /// </summary>
        private bool IsAguilonModeResolve()
        {
            if (isAguilonModeAlwaysActive) {
                return true;
            }

            return AguilonMode;
        }

        public bool Enabled {
            get {
                return enabled;
            }
            set {
                enabled = value;
            }
        }

        private void CollisionFriction(bool enable)
        {
            if (IsColliding != enable) {
                // Runs only on a state change. While colliding every joint's gravity goes to 100;
                // afterwards it returns to the value captured in SetVehicle.
                excavatorControl.swingInputGravity = enable ? 100 : initialSwingGravityFactor;
                excavatorControl.armInputGravity = enable ? 100 : initialArmGravityFactor;
                excavatorControl.boomInputGravity = enable ? 100 : initialBoomGravityFactor;
                excavatorControl.frontBucketInputGravity = enable ? 100 : initialFrontBucketGravityFactor;
                // Compression drops to 0.01 only when a collision starts, so blocked joints resume
                // slowly; ending a collision leaves it where it was.
                if (enable) hydraulicsCompression = 0.01f;
                IsColliding = enable;
            }
        }

        private float RoundToZero(float value)
        {
            // Dead zone: 0.1 becomes 0, while 0.11 stays.
            return (Mathf.Abs(value) > 0.1f) ? value : 0.0f;
        }

        private Vector3 RoundToZero(Vector3 value)
        {
            return new Vector3(RoundToZero(value.x), RoundToZero(value.y), RoundToZero(value.z));
        }

        private float HydraulicCompresionFactor(float input)
        {
            // Adds |input| times the frame time and stores the result, clamped to 0..1. At full
            // input and 50 fps it climbs from 0.01 to 1 in about 50 frames.
            return hydraulicsCompression = Mathf.Clamp01(hydraulicsCompression + Math.Abs(input) * Time.deltaTime);
        }

        void OnCollision()
        {
            // Rebuilt from all checkers on every event. Zero directions add nothing and aren't
            // counted. For example, (1,0,0) and (0,1,0) sum to (1,1,0), divide to (0.5,0.5,0) and
            // normalize to about (0.71,0.71,0).
            collisionDirection = Vector3.zero;
            int collisionCount = 0;
            for(int i = 0; i < collisionCheckers.Length; i++) {
                if(collisionCheckers[i].CollisionDirection != Vector3.zero) {
                    collisionCount++;
                }
                collisionDirection += collisionCheckers[i].CollisionDirection;
            }
            if(collisionCount > 0) {
                collisionDirection /= collisionCount;
            }
            // Normalize leaves a zero vector at zero, so with no contacts collision friction is
            // switched off.
            collisionDirection.Normalize();
            CollisionFriction(collisionDirection != Vector3.zero);
        }

        public void SetBlocked(object blocker, bool blocked)
        {
            if (blocked) 
            {
                // Adding a blocker twice has no extra effect, and removing an unknown one does
                // nothing; the arm stays blocked until every blocker has cleared.
                if (!blockersList.Contains(blocker)) blockersList.Add(blocker);
            } else if (blockersList.Contains(blocker)) 
            {
                blockersList.Remove(blocker);
            }
            if (isBlocked != (blockersList.Count > 0)) isBlocked = (blockersList.Count > 0);
        }
    }
}
