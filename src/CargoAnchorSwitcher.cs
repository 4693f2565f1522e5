namespace VehicleDynamics
{
    using UnityEngine;

    /// <summary>
    /// A place on the vehicle that the cargo can be held at.
    /// </summary>
    public class CargoAnchorSwitcher : MonoBehaviour
    {
        public void Anchor(CargoManager manager)
        {
            foreach (Transform item in manager.cargo) {
                item.SetParent(transform);
            }
        }

        /// <summary>
        /// Gives back to the manager only the cargo that this anchor holds.
        /// </summary>
        public void Release(CargoManager manager)
        {
            foreach (Transform item in manager.cargo) {
                if (item.parent == transform) {
                    item.SetParent(manager.transform);
                }
            }
        }
    }
}
