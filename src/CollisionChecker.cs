/*
 * Sums the normals of a touch's contacts into one unit direction, resets it to zero when contact
 * ends, and raises OnCollision after each change so a listener can read CollisionDirection.
 */
namespace VehicleDynamics
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Reports the direction of the contacts of the part it is attached to.
    /// </summary>
    public class CollisionChecker : MonoBehaviour
    {
        public event Action OnCollision;

        public Vector3 CollisionDirection { get; private set; }

        void OnCollisionStay(Collision collision)
        {
            Vector3 direction = Vector3.zero;
            foreach (ContactPoint contact in collision.contacts) {
                direction += contact.normal;
            }
            direction.Normalize();
            SetCollisionDirection(direction);
        }

        void OnCollisionExit(Collision collision)
        {
            SetCollisionDirection(Vector3.zero);
        }

        private void SetCollisionDirection(Vector3 direction)
        {
            CollisionDirection = direction;
            // Raised on exit too, so listeners also see the return to zero.
            if (OnCollision != null) {
                OnCollision();
            }
        }
    }
}
