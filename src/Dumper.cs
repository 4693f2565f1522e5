/*
 * Drives a dump body through a DumperControl on the vehicle base. Its movement rate is scaled by
 * engine rpm, and the dump input is passed through only while the engine works. The other members
 * read the body joint's rotation or position, or hold flags set from outside.
 */
namespace VehicleDynamics {
    using UnityEngine;
    using VehiclePhysics.Specialized;

    public class Dumper: IDumper {

        private DumperControl dumperControl;
        private IEngine engine;
        private bool floatingDump;
        private float initialDumpRate;

        private const float MaxRpmPowerBoostModifier = 1.4f;


        public static Dumper CreateIfDumper(Vehicle vehicle)
        {
            DumperControl dumperController = vehicle.VehicleBase.GetComponent<DumperControl> ();
            if (dumperController != null) {
                IEngine engine = vehicle.GetInteriorComponent<IEngine> ();
                return new Dumper(dumperController, engine);
            } else {
                return null; 
            }
        }

        private Dumper(DumperControl dumperControl, IEngine engine)
        {
            this.engine = engine;
            this.dumperControl = dumperControl;
            // Captured once, so each SetDumpInput rescales from the original rate and the boosts
            // don't compound.
            initialDumpRate = dumperControl.rate;
        }
            
        #region IDumper implementation

        public void SetDumpInput(float input)
        {
            // The coefficient comes from MathUtils.Scale, given the rpm, the IdleRpm..MaxRpm range
            // and the 1..MaxRpmPowerBoostModifier range. A coefficient of 1.2 on an initial rate
            // of 0.5 gives a rate of 0.6.
            float powerBoostCoefficient = MathUtils.Scale(engine.Rpm(),
                engine.IdleRpm, engine.MaxRpm, 1, MaxRpmPowerBoostModifier);
            
            dumperControl.rate = initialDumpRate * powerBoostCoefficient;
            // The rate is still updated while the engine is off; only the input drops to zero.
            dumperControl.input = (engine.IsWorking ()) ? input : 0;
        }

        public Quaternion DumpLocalRotation {
            get {
                return dumperControl.dumpBodyJoint.transform.localRotation;
            }
        }

        public float DumpPosition {
            get {
                return dumperControl.position;
            }
        }

        public bool FloatingDump {
            get {
                return floatingDump;
            }
            set {
                floatingDump = value;
            }
        }

        public bool FixedDump { get; set; }

        public bool IsDumpGoingUp { get; set; }

        public bool IsDumpGoingDown { get; set; }

        #endregion
    }
}
