// Stand-in for Unity's engine: keys, GameObjects and components.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { E, LeftShift }

    public static class Input
    {
        public static readonly HashSet<KeyCode> Held = new();

        public static bool GetKey(KeyCode key) => Held.Contains(key);
    }

    public class Object
    {
        /// <summary>
        /// Marks the object and calls each component's OnDestroy at once, while Unity defers
        /// destruction to the end of the frame.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.Components.ForEach(c => c.Send("OnDestroy"));
        }
    }

    public class GameObject : Object
    {
        public bool destroyed;
        internal readonly List<Component> Components = new();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            component.Send("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)Components.Find(c => c is T);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponentInParent<T>() where T : Component => gameObject.GetComponent<T>();

        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, null);
    }

    public class MonoBehaviour : Component
    {
    }
}
