namespace VehicleDynamics
{
    using UnityEngine;

    /// <summary>
    /// The loader arm at the front of a wheel loader or backhoe loader.
    /// </summary>
    [DisallowMultipleComponent]
    public class WheelLoader : MonoBehaviour, IWheelLoader
    {
        private bool armEnabled = true;

        public bool ArmEnabled {
            get {
                return armEnabled;
            }
            set {
                armEnabled = value;
            }
        }
    }
}
