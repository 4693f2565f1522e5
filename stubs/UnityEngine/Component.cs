// Plain stand-in for the Unity engine's Component: only the members that this project calls.
namespace UnityEngine
{
    using System.Collections.Generic;

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get {
                return gameObject.transform;
            }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T[] found = GetComponentsInChildren<T>();
            return (found.Length > 0) ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>
        /// The stand-in doesn't honour includeInactive: every child counts.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            List<T> found = new List<T>();
            gameObject.CollectComponentsInChildren(found);
            return found.ToArray();
        }
    }
}
