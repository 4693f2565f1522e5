/*
 * Combines a front loader arm and a back excavator arm found on one vehicle into a single machine
 * whose working end follows the operator's seat. CreateIfBackhoeLoader builds it only when both
 * arm components exist. Construction finds the cargo manager and orders the two cargo anchors
 * front to back. SetSeatPosition then enables one arm, disables the other, and moves the cargo
 * from the anchor at the idle end to the one at the active end.
 */
namespace VehicleDynamics
{
    using System;
    using UnityEngine;

    public class BackhoeLoader: IBackhoeLoader
    {
        // Types
        public enum SeatPositionType
        {
            front,
            back
        }

        /// <summary>
        /// Starts as front, the enum default, which matches the constructor disabling the back arm;
        /// a first SetSeatPosition(front) therefore changes nothing.
        /// </summary>
        private SeatPositionType seatPosition;

        private IWheelLoader frontArm;
        private IExcavator backArm;

        private CargoAnchorSwitcher frontCargoAnchor;
        private CargoAnchorSwitcher backCargoAnchor;
        private CargoManager cargoManager;

        private Vehicle vehicle;
        
        public static BackhoeLoader CreateIfBackhoeLoader(Vehicle v)
        {
            IWheelLoader frontArm = v.GetInteriorComponent<IWheelLoader>();
            IExcavator backArm = v.GetInteriorComponent<IExcavator>();

            if (frontArm != null && backArm != null) {
                return new BackhoeLoader(v, frontArm, backArm);
            } else {
                return null;
            }
        }

        private BackhoeLoader(Vehicle v, IWheelLoader frontArm, IExcavator backArm)
        {
            vehicle = v;
            this.frontArm = frontArm;
            this.backArm = backArm;
            cargoManager = v.GetComponentInChildren<CargoManager>();
            FindCargoAndAnchors(v);
            backArm.Enabled = false;
        }

        private void FindCargoAndAnchors(Vehicle v)
        {
            cargoManager = v.GetComponentInChildren<CargoManager>();
            CargoAnchorSwitcher[] anchors = v.GetComponentsInChildren<CargoAnchorSwitcher>();
            // Expects at least two anchors under the vehicle. The sort puts the larger
            // vehicle-local z first, so index 0 is the anchor further along the vehicle's forward
            // axis and becomes the front anchor.
            Array.Sort(anchors, SortCargoAnchorSwitcher);
            frontCargoAnchor = anchors[0];
            backCargoAnchor = anchors[1];
        }

        private int SortCargoAnchorSwitcher(CargoAnchorSwitcher a, CargoAnchorSwitcher b)
        {
            // Positions are compared in the vehicle's own space, so the order holds whichever way
            // the vehicle faces in the world.
            float zA = vehicle.transform.InverseTransformPoint(a.transform.position).z;
            float zB = vehicle.transform.InverseTransformPoint(b.transform.position).z;

            if (zA > zB) {
                return -1;
            } else {
                return 1;
            }
        }

        #region IBackhoeLoader implementation

        public SeatPositionType SeatPosition
        {
            get {
                return seatPosition;
            }
        }

        public void SetSeatPosition(SeatPositionType position)
        {
            // A call with the current position returns early, so arms and anchors are only touched
            // on a real change.
            if (seatPosition != position) {
                switch(position) {
                case SeatPositionType.front:
                    frontArm.ArmEnabled = true;
                    backArm.Enabled = false;
                    SetFrontCargoAnchor();
                    break;
                case SeatPositionType.back:
                    frontArm.ArmEnabled = false;
                    backArm.Enabled = true;
                    SetBackCargoAnchor();
                    break;
                }
                seatPosition = position;
            }
        }

        private void SetFrontCargoAnchor()
        {
            SwitchCargoAnchor(frontCargoAnchor, backCargoAnchor);
        }

        private void SetBackCargoAnchor()
        {
            SwitchCargoAnchor(backCargoAnchor, frontCargoAnchor);
        }

        private void SwitchCargoAnchor(CargoAnchorSwitcher newAnchor, CargoAnchorSwitcher anchorToBeReleased)
        {
            // The cargo manager is released from the old anchor before the new anchor takes it.
            anchorToBeReleased.Release(cargoManager);
            newAnchor.Anchor(cargoManager);
        }

        #endregion
    }
}
