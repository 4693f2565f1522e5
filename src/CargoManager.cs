/*
 * Holds the cargo transforms that the anchors reparent and release.
 */
namespace VehicleDynamics
{
    using UnityEngine;

    public class CargoManager : MonoBehaviour
    {
        public Transform[] cargo;
    }
}
