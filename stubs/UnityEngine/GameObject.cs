// Plain stand-in for the Unity engine's GameObject: holds components and calls their Awake (once the object is
// active) and messages by name, as the engine does; only the members that this project calls.
namespace UnityEngine
{
    using System.Collections.Generic;
    using System.Reflection;

    public class GameObject
    {
        private const BindingFlags AnyInstanceMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly List<Component> components = new List<Component>();
        private readonly List<Component> notAwake = new List<Component>();
        private bool active = true;

        public string name;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        /// <summary>
        /// Attaches the component, then calls its Awake if it has one; on an inactive object, Awake waits until
        /// the object is activated.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            notAwake.Add(component);
            SetActive(active);
            return component;
        }

        public void SetActive(bool value)
        {
            active = value;
            while (active && notAwake.Count > 0) {
                Component component = notAwake[0];
                notAwake.RemoveAt(0);
                SendMessage(component, "Awake", new object[0]);
            }
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components) {
                T match = component as T;
                if (match != null) {
                    return match;
                }
            }
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray()) {
                SendMessage(component, methodName, new object[] { value });
            }
        }

        internal void CollectComponentsInChildren<T>(List<T> found) where T : class
        {
            foreach (Component component in components) {
                T match = component as T;
                if (match != null) {
                    found.Add(match);
                }
            }
            foreach (Transform child in transform.children) {
                child.gameObject.CollectComponentsInChildren(found);
            }
        }

        private static void SendMessage(Component component, string methodName, object[] arguments)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, AnyInstanceMethod);
            if (method != null) {
                method.Invoke(component, arguments);
            }
        }
    }
}
