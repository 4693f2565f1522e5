/*
 * Filters operator inputs for a loader-style excavator with swing, boom, arm, rear bucket and a
 * front bucket that opens, writing them to an ExcavatorLoaderControl. SetVehicle must run first:
 * it applies the level-cylinder setting as auto-leveling, caches the engine, tracks and initial
 * input gravity, and subscribes to every CollisionChecker. Collision events average the checkers'
 * directions. The swing setter always tests against that direction; the boom, arm and rear bucket
 * setters do so only when Aguilon mode resolves true, and then zero any input pushing against it.
 * Every input also needs a running engine, the arm enabled and no registered blocker.
 */
namespace VehicleDynamics {
    using UnityEngine;
    using VehiclePhysics.Specialized;
    using System;
    using System.Collections.Generic;

    public partial class ExcavatorLoader: IExcavatorLoader, IVehicleReliant
    {
        private ExcavatorLoaderControl excavatorControl;
        private IEngine engine;
        private ITracks tracks;
        /// <summary>
        /// Objects currently blocking the arm; it counts as blocked while the list is non-empty.
        /// </summary>
        private List<object> blockersList;
        private bool isColliding;
        /// <summary>
        /// Set when an obstacle stopped that joint's last input, so the IsXMoving checks still
        /// report motion.
        /// </summary>
        private bool AguilonActivatedInBucket;
        private bool AguilonActivatedInBoom;
        private bool AguilonActivatedInArm;
        private bool AguilonActivatedInSwing;
        private float _speedRate = 1;
        private bool enabled = true;
        /// <summary>
        /// Supplies the level-cylinder, always-active and track-interlock options read by
        /// SetVehicle and the setters.
        /// </summary>
        private ExcavatorLoaderSettings settings;
        private bool isBlocked;
        private float initialSwingGravityFactor;
        private float initialArmGravityFactor;
        private float initialBoomGravityFactor;
        private float initialRearBucketGravityFactor;
        private float initialFrontBucketGravityFactor;

        public bool AguilonMode { get; private set; }
        private CollisionChecker[] collisionCheckers;
        private Vector3 collisionDirection;

        public ExcavatorLoader(ExcavatorLoaderSettings _settings) {
            this.settings = _settings;
        }

        public void SetVehicle(Vehicle vehicle)
        {
            blockersList = new List<object>();
			excavatorControl = vehicle.VehicleBase.GetComponent<ExcavatorLoaderControl>();
			excavatorControl.autoLeveling = settings.usesLevelCylinder;
            initialSwingGravityFactor = excavatorControl.swingInputGravity;
            initialArmGravityFactor = excavatorControl.armInputGravity;
            initialBoomGravityFactor = excavatorControl.boomInputGravity;
            initialRearBucketGravityFactor = excavatorControl.rearBucketInputGravity;
            initialFrontBucketGravityFactor = excavatorControl.frontBucketInputGravity;
            engine = vehicle.GetInteriorComponent<IEngine>();
            tracks = vehicle.GetInteriorComponent<ITracks>();
            // The true argument also returns checkers on inactive objects.
            collisionCheckers = vehicle.VehicleBase.GetComponentsInChildren<CollisionChecker>(true);
            foreach (CollisionChecker checker in collisionCheckers) {
                checker.OnCollision += OnCollision;
            }
        }

        public void SetSwingInput(float input) {
            input *= _speedRate;
            AguilonActivatedInSwing = false;
            // Unlike the other joints, swing is checked whether or not Aguilon mode is on. An
            // input and local x of opposite signs zero the swing: x of 0.4 with input -1 gives 0.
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

        public void SetBoomInput(float input) {
            input *= _speedRate;
            // With Aguilon mode off, boom, arm and rear bucket inputs skip the collision test, and
            // their Aguilon flags keep their last value.
            if (IsAguilonModeResolve())
            {
                AguilonActivatedInBoom = false;
                float inputDirection;
                if (settings.usesLevelCylinder)
                {
                    inputDirection = RoundToZero(excavatorControl.boomJoint.transform.InverseTransformDirection(collisionDirection)).y;
                } 
                else 
                {
                    inputDirection = RoundToZero(excavatorControl.boomJoint.transform.InverseTransformDirection(collisionDirection)).y;
                }
                // Blocked when the input and local y have opposite signs; the boom is then zeroed
                // outright, with no compression ramp.
                if ((input < 0 && inputDirection <= 0)
                    || (input > 0 && inputDirection >= 0)
                    || input == 0) {
					excavatorControl.boomInput = (IsOn() && enabled && !isBlocked) ? input : 0;
                } else {
					excavatorControl.boomInput = 0;
                    AguilonActivatedInBoom = true;
                }
            } else {
				excavatorControl.boomInput = (IsOn() && enabled && !isBlocked) ? input : 0;
            }
        }

        public void SetArmInput(float input) {
            input *= _speedRate;
            if (IsAguilonModeResolve())
            {
                AguilonActivatedInArm = false;
                float inputDirection;
                if (settings.usesLevelCylinder)
                {
                    // With a level cylinder the arm is tested against the swing joint's local z
                    // rather than the arm joint's y.
                    inputDirection = RoundToZero(excavatorControl.swingJoint.transform.InverseTransformDirection(collisionDirection)).z;
                } 
                else 
                {
                    inputDirection = RoundToZero(excavatorControl.armJoint.transform.InverseTransformDirection(collisionDirection)).y;
                }
                if ((input < 0 && inputDirection <= 0)
                    || (input > 0 && inputDirection >= 0)
                    || input == 0) {
					excavatorControl.armInput = (IsOn() && enabled && !isBlocked) ? input : 0;
                } else {
					excavatorControl.armInput = 0;
                    AguilonActivatedInArm = true;
                }
            } else {
				excavatorControl.armInput = (IsOn() && enabled && !isBlocked) ? input : 0;
            }
        }

        public void SetRearBucketInput(float input) {
            input *= _speedRate;
            if (IsAguilonModeResolve())
            {
                AguilonActivatedInBucket = false;
                var localCollisionDirection = RoundToZero(excavatorControl.rearBucketJoint.transform.InverseTransformDirection(collisionDirection));
                // Lowering (negative input) also needs local z of 0 or less, so a contact with
                // positive z alone stops it; raising checks only y. For example, y 0, z 0.5 and
                // input -1 give 0.
                if ((input < 0 && localCollisionDirection.y <= 0 && localCollisionDirection.z <= 0)
                    || (input > 0 && localCollisionDirection.y >= 0)
                    || input == 0) {
					excavatorControl.rearBucketInput = (IsOn() && enabled && !isBlocked) ? input : 0;
                } else {
					excavatorControl.rearBucketInput = 0;
                    AguilonActivatedInBucket = true;
                }
            } else {
				excavatorControl.rearBucketInput = (IsOn() && enabled && !isBlocked) ? input : 0;
            }
        }

        public void SetFrontBucketInput(float input) {
            input *= _speedRate;
			// The front bucket has no collision test; CanBucketBeOpened adds the track interlock
			// instead.
			excavatorControl.frontBucketInput = (IsOn() && enabled && CanBucketBeOpened() && !isBlocked) ? input : 0;
        }

        public void SetAguilonMode(bool _enable) {
            AguilonMode = _enable;
        }

        /// <summary>
        /// Public setter, private getter. The value scales each input at the start of its setter,
        /// so 0.5 halves a full input to 0.5.
        /// </summary>
        public float SetSpeedRate {
            set {
                _speedRate = value;
            }
            private get  {
                return _speedRate;
            }
        }

        public float GetSwingInput() {
			return excavatorControl.swingInput;
        }

        public float GetBoomInput() {
			return excavatorControl.boomInput;
        }

        public float GetArmInput() {
			return excavatorControl.armInput;
        }

        public float GetRearBucketInput() {
			return excavatorControl.rearBucketInput;
        }

        public float GetFrontBucketInput() {
			return excavatorControl.frontBucketInput;
        }

        private bool IsOn() {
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

        public float FrontBucketPosition {
            get {
		        return excavatorControl.frontBucketPosition;
            }
        }

        public float RearBucketPosition {
            get {
			    return excavatorControl.rearBucketPosition;
            }
        }

        public float SwingPosition {
            get {
		        return excavatorControl.swingPosition;
            }
        }

        public float GetOpenBucketPedal()
        {
            // Together with GetCloseBucketPedal, this splits the signed front bucket input into
            // two pedal values: 0.6 gives open 0.6 and close 0, while -0.6 gives open 0 and close
            // 0.6.
            float result = 0;
			if (excavatorControl.frontBucketInput > 0) {
				result = excavatorControl.frontBucketInput;
            }
            return result;
        }

        public float GetCloseBucketPedal()
        {
            float result = 0;
			if (excavatorControl.frontBucketInput < 0) {
				result = Mathf.Abs(excavatorControl.frontBucketInput);
            }
            return result;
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

        public Quaternion FrontBucketLocalRotation
        {
            get {
				return excavatorControl.frontBucketJoint.transform.localRotation;
            }
        }

        public Quaternion RearBucketLocalRotation
        {
            get {
				return excavatorControl.rearBucketJoint.transform.localRotation;
            }
        }

        /// <summary>
        /// A joint counts as moving at 0.05 input or more, or while held against an obstacle.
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

        /// <summary>
        /// Refers to the rear bucket; IsBucketOpening reports front bucket motion in either
        /// direction.
        /// </summary>
        public bool IsBucketMoving()
        {
			return (Math.Abs(excavatorControl.rearBucketInput) >= 0.05f) || AguilonActivatedInBucket;
        }

        public bool IsBucketOpening() 
        {
			return (Math.Abs(excavatorControl.frontBucketInput) >= 0.05f);
        }

        private bool IsAguilonModeResolve()
        {
            // The settings flag overrides the AguilonMode set through SetAguilonMode.
            if (settings.isAguilonModeAlwaysActive) {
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

        private void CollisionFriction(bool enable) {
            // Writes only on a change. All five joints get input gravity 100 during a collision
            // and their captured initial values after it; there is no compression ramp here.
            if (isColliding != enable) {
				excavatorControl.swingInputGravity = enable ? 100 : initialSwingGravityFactor;
				excavatorControl.armInputGravity = enable ? 100 : initialArmGravityFactor;
				excavatorControl.boomInputGravity = enable ? 100 : initialBoomGravityFactor;
				excavatorControl.rearBucketInputGravity = enable ? 100 : initialRearBucketGravityFactor;
				excavatorControl.frontBucketInputGravity = enable ? 100 : initialFrontBucketGravityFactor;
                isColliding = enable;
            }
        }

        private float RoundToZero(float value)
        {
            // Values of magnitude 0.1 or less become 0: 0.1 becomes 0, while -0.15 stays.
            return (Mathf.Abs(value) > 0.1f) ? value : 0.0f;
        }

        private Vector3 RoundToZero(Vector3 value)
        {
            return new Vector3(RoundToZero(value.x), RoundToZero(value.y), RoundToZero(value.z));
        }

        bool CanBucketBeOpened()
        {
            // True when the interlock setting is off; otherwise true only while the tracks aren't
            // moving.
            return !settings.areTracksBlockingBucketOpening || !tracks.AreTracksMoving();
        }

        void OnCollision()
        {
            // Averages the non-zero checker directions and normalizes; a zero result turns
            // collision friction off. For example, with (0,0,2) and (0,0,0) only one is counted,
            // and the result (0,0,2) normalizes to (0,0,1).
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
            collisionDirection.Normalize();
            CollisionFriction(collisionDirection != Vector3.zero);
        }

        public void SetBlocked(object blocker, bool blocked)
        {
            if (blocked) 
            {
                // Duplicates are ignored and unknown removals do nothing. isBlocked stays true
                // until every blocker has cleared; with two blockers, clearing one keeps the arm
                // blocked.
                if (!blockersList.Contains(blocker)) blockersList.Add(blocker);
            } else if (blockersList.Contains(blocker)) 
            {
                blockersList.Remove(blocker);
            }
            if (isBlocked != (blockersList.Count > 0)) isBlocked = (blockersList.Count > 0);
        }
    }
}
