// Stands in for part of the Unity engine: Component and Behaviour (a component that can be enabled).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner != null ? owner.transform : null; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        // This object's and its children's components, depth first; inactive objects only when asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(owner, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
            {
                if (c is T) found.Add((T)(object)c);
            }
            foreach (Transform child in go.transform.children)
            {
                Collect(child.owner, includeInactive, found);
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            owner.Send(methodName, null, false, options);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                EnabledChanged();
            }
        }

        /// <summary>
        /// Empty for Behaviour itself, so a subclass that does not override it, such as this
        /// AudioSource, keeps playing when disabled, whereas disabling a Unity AudioSource stops
        /// its sound.
        /// </summary>
        internal virtual void EnabledChanged()
        {
        }
    }
}
