/*
 * Builds three machines as a scene holds them, a dump truck, a backhoe loader and a tracked
 * excavator loader, then gives each interior job one call and prints what it reads back. Each
 * builder adds its parts and components first and the Vehicle last through AddVehicle, whose Awake
 * gathers the components and creates the interior objects. Before a job runs, SetEngine puts the
 * engine's rpm and running flag on the data bus and Touch delivers a bucket contact as a message,
 * as the engine would report them.
 */
namespace VehicleDynamics.Example
{
    using System;
    using UnityEngine;
    using VehiclePhysics;
    using VehiclePhysics.Specialized;

    /// <summary>
    /// Does the engine's part: builds the vehicles as a scene holds them, sets the sensors and the frame time,
    /// and calls each job once.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Time's frame times are plain statics that stay zero until set, so they come first;
            // 0.02 s is one step at 50 Hz.
            Time.deltaTime = 0.02f;
            Time.unscaledDeltaTime = 0.02f;

            Vehicle dumpTruck = BuildDumpTruck();
            // The bus then holds 1500000, which Engine.Rpm divides back to 1500, halfway between
            // the idle 800 and max 2200 that AddEngine set: (1500 − 800) / (2200 − 800) = 0.5.
            SetEngine(dumpTruck, 1500, true);
            // GetInteriorComponent gives null when nothing matches, and this call would then
            // throw; Engine, IgnitionController and Tracks are no IDumper, so the match must be
            // one of the two wrappers Awake adds last.
            dumpTruck.GetInteriorComponent<IDumper>().SetDumpInput(1);
            DumperControl dumperControl = dumpTruck.VehicleBase.GetComponent<DumperControl>();
            Console.WriteLine("Dump body: input 1 at 1500 rpm (idle 800, max 2200) gives rate {0:0.###}, input {1}",
                dumperControl.rate, dumperControl.input);

            // With excavator settings and no loader settings, Vehicle.Awake creates an Excavator
            // and its ExcavatorIgnitionBlock but no ExcavatorLoader.
            Vehicle backhoeLoader = BuildBackhoeLoader(new ExcavatorSettings());
            SetEngine(backhoeLoader, 1500, true);
            IBackhoeLoader seat = backhoeLoader.GetInteriorComponent<IBackhoeLoader>();
            seat.SetSeatPosition(BackhoeLoader.SeatPositionType.back);
            // The load starts under the Cargo part; an anchor's Anchor moves every cargo item
            // under it and its Release returns only the items it holds to Cargo, so this name
            // shows what holds the load after the switch.
            Console.WriteLine("Seat switch: seat {0}, loader arm enabled {1}, cargo under '{2}'", seat.SeatPosition,
                backhoeLoader.GetInteriorComponent<IWheelLoader>().ArmEnabled,
                backhoeLoader.GetComponentInChildren<CargoManager>().cargo[0].parent.gameObject.name);

            IExcavator backhoeArm = backhoeLoader.GetInteriorComponent<IExcavator>();
            // SetSpeedRate has no getter in IExcavator, so its effect shows only through the input
            // read back below.
            backhoeArm.SetSpeedRate = 0.5f;
            backhoeArm.SetBucketInput(1);
            Console.WriteLine("Backhoe arm: bucket input 1 at speed rate 0.5 gives {0}", backhoeArm.GetBucketInput());

            // Its VehicleBase is a VPHydraulicTrackedVehicleController, so Awake also creates a
            // HydraulicRPMControl, and the loader settings give an ExcavatorLoader with its
            // ExcavatorIgnitionBlock.
            Vehicle excavatorLoaderVehicle = BuildTrackedExcavatorLoader(new ExcavatorLoaderSettings());
            SetEngine(excavatorLoaderVehicle, 1500, true);
            // One contact with normal (1, 0, 0) leaves CollisionChecker's direction at (1, 0, 0)
            // before any swing input is set.
            Touch(excavatorLoaderVehicle, new Vector3(1, 0, 0));
            IExcavatorLoader excavatorLoader = excavatorLoaderVehicle.GetInteriorComponent<IExcavatorLoader>();
            excavatorLoader.SetSwingInput(-1);
            float swingTowardContact = excavatorLoader.GetSwingInput();
            excavatorLoader.SetSwingInput(1);
            Console.WriteLine("Excavator loader: with a contact normal along +x, swing -1 gives {0}, swing 1 gives {1}",
                swingTowardContact, excavatorLoader.GetSwingInput());

            // Status On writes key 0, neither the start value 1 nor the stop value -1.
            excavatorLoaderVehicle.GetInteriorComponent<IgnitionController>().SetStatus(IgnitionStatus.On);
            excavatorLoaderVehicle.GetInteriorComponent<IExcavatorIgnitionBlock>().SetBlocked(true);
            excavatorLoader.SetBoomInput(1);
            // Tracks.SetBlocked writes the handbrake input: 10000 while any blocker is held, 0
            // otherwise.
            Console.WriteLine("Ignition block: wrong ignition with the key on gives handbrake {0}, boom input 1 gives {1}",
                excavatorLoaderVehicle.VehicleBase.data.Get(Channel.Input, InputData.Handbrake), excavatorLoader.GetBoomInput());

            IGrillDryControl grillDryer = excavatorLoaderVehicle.GetInteriorComponent<IGrillDryControl>();
            grillDryer.SetDryer(true);
            Console.WriteLine("Grill dryer: dryer on, grills drying {0}", grillDryer.GrillsAreDrying());

            excavatorLoaderVehicle.GetInteriorComponent<IHydraulicRPMControl>().SetMode(HydraulicRPMControl.Mode.ECO);
            Console.WriteLine("Hydraulic rpm: ECO mode gives fast idle {0}",
                ((VPHydraulicTrackedVehicleController)excavatorLoaderVehicle.VehicleBase).fastIdleRpm);
        }

        public static Vehicle BuildTrackedExcavatorLoader(ExcavatorLoaderSettings settings)
        {
            GameObject vehicleObject = new GameObject("Tracked excavator loader");
            vehicleObject.AddComponent<VPHydraulicTrackedVehicleController>();
            AddArm(vehicleObject);
            AddEngine(vehicleObject);
            vehicleObject.AddComponent<GrillDryControl>();
            return AddVehicle(vehicleObject, null, settings);
        }

        public static Vehicle BuildBackhoeLoader(ExcavatorSettings settings)
        {
            GameObject vehicleObject = new GameObject("Backhoe loader");
            vehicleObject.AddComponent<VehicleBase>();
            AddArm(vehicleObject);
            AddEngine(vehicleObject);
            vehicleObject.AddComponent<WheelLoader>();
            CargoManager cargoManager = AddPart("Cargo", vehicleObject.transform).gameObject.AddComponent<CargoManager>();
            cargoManager.cargo = new Transform[] { AddPart("Load", cargoManager.transform) };
            Transform backAnchor = AddPart("Back anchor", vehicleObject.transform);
            // The two anchors sit 1 up and 2 back or 2 forward of the vehicle's origin.
            backAnchor.localPosition = new Vector3(0, 1, -2);
            backAnchor.gameObject.AddComponent<CargoAnchorSwitcher>();
            Transform frontAnchor = AddPart("Front anchor", vehicleObject.transform);
            frontAnchor.localPosition = new Vector3(0, 1, 2);
            frontAnchor.gameObject.AddComponent<CargoAnchorSwitcher>();
            return AddVehicle(vehicleObject, settings, null);
        }

        public static Vehicle BuildDumpTruck()
        {
            GameObject vehicleObject = new GameObject("Dump truck");
            vehicleObject.AddComponent<VehicleBase>();
            DumperControl dumperControl = vehicleObject.AddComponent<DumperControl>();
            dumperControl.rate = 1;
            dumperControl.dumpBodyJoint = AddPart("Dump body", vehicleObject.transform);
            AddEngine(vehicleObject);
            return AddVehicle(vehicleObject, null, null);
        }

        /// <summary>
        /// The engine's sensors on the data bus, which hold the rpm times 1000.
        /// </summary>
        public static void SetEngine(Vehicle vehicle, float rpm, bool working)
        {
            // The cast truncates, so a fraction under 0.001 rpm is dropped: 1500.0004 still gives
            // 1500000.
            vehicle.VehicleBase.data.Set(Channel.Vehicle, VehicleData.EngineRpm, (int)(rpm * 1000));
            vehicle.VehicleBase.data.Set(Channel.Vehicle, VehicleData.EngineWorking, working ? 1 : 0);
        }

        /// <summary>
        /// The engine's contact report on the bucket: a contact with this normal, or none for a zero normal.
        /// </summary>
        public static void Touch(Vehicle vehicle, Vector3 normal)
        {
            // Finds the first CollisionChecker under the vehicle, the one AddArm put on the front
            // bucket; a vehicle without one throws here.
            GameObject bucket = vehicle.GetComponentInChildren<CollisionChecker>().gameObject;
            Collision collision = new Collision { contacts = new ContactPoint[] { new ContactPoint { normal = normal } } };
            // A zero normal goes to OnCollisionExit, which clears the direction; any other goes to
            // OnCollisionStay as a single contact.
            bucket.SendMessage((normal == Vector3.zero) ? "OnCollisionExit" : "OnCollisionStay", collision);
        }

        private static void AddArm(GameObject vehicleObject)
        {
            ExcavatorLoaderControl control = vehicleObject.AddComponent<ExcavatorLoaderControl>();
            control.swingJoint = AddPart("Swing", vehicleObject.transform);
            // Each joint is a child of the one before, swing, boom, arm, front bucket; the rear
            // bucket hangs straight off the vehicle.
            control.boomJoint = AddPart("Boom", control.swingJoint);
            control.armJoint = AddPart("Arm", control.boomJoint);
            control.frontBucketJoint = AddPart("Front bucket", control.armJoint);
            control.rearBucketJoint = AddPart("Rear bucket", vehicleObject.transform);
            control.frontBucketJoint.gameObject.AddComponent<CollisionChecker>();
            control.swingInputGravity = control.boomInputGravity = control.armInputGravity = 3;
            control.frontBucketInputGravity = control.rearBucketInputGravity = 3;
        }

        private static void AddEngine(GameObject vehicleObject)
        {
            Engine engine = vehicleObject.AddComponent<Engine>();
            engine.idleRpm = 800;
            engine.maxRpm = 2200;
        }

        /// <summary>
        /// The vehicle comes last, and its settings are set before its Awake, as a scene's are.
        /// </summary>
        private static Vehicle AddVehicle(GameObject vehicleObject, ExcavatorSettings excavatorSettings,
            ExcavatorLoaderSettings excavatorLoaderSettings)
        {
            // Without this, AddComponent would run Awake at once with both settings still null, so
            // no Excavator or ExcavatorLoader would be made; the components added earlier were
            // already awoken by their own AddComponent.
            vehicleObject.SetActive(false);
            Vehicle vehicle = vehicleObject.AddComponent<Vehicle>();
            vehicle.excavatorSettings = excavatorSettings;
            vehicle.excavatorLoaderSettings = excavatorLoaderSettings;
            vehicleObject.SetActive(true);
            return vehicle;
        }

        private static Transform AddPart(string name, Transform parent)
        {
            Transform part = new GameObject(name).transform;
            part.SetParent(parent);
            return part;
        }
    }
}
