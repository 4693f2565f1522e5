// Plain stand-in for the vehicle physics library's vehicle: its data bus, and no physics.
namespace VehiclePhysics
{
    using System;
    using UnityEngine;

    public class VehicleBase : MonoBehaviour
    {
        public DataBus data = new DataBus();

        public virtual object GetInternalObject(Type type)
        {
            return null;
        }
    }
}
