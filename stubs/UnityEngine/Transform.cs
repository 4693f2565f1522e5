// Plain stand-in for the Unity engine's Transform: position and rotation through the parents, without scale;
// only the members that this project calls.
namespace UnityEngine
{
    using System.Collections.Generic;

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get; private set; }

        /// <summary>
        /// Keeps localPosition and localRotation, so the world pose follows the new parent; Unity's
        /// SetParent(parent) keeps the world pose instead.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent != null) {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent != null) {
                parent.children.Add(this);
            }
        }

        public Vector3 position {
            get {
                return (parent == null) ? localPosition : parent.position + parent.rotation * localPosition;
            }
        }

        public Quaternion rotation {
            get {
                return (parent == null) ? localRotation : parent.rotation * localRotation;
            }
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return InverseTransformDirection(point - position);
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }
    }
}
