// Stands in for part of the Unity engine: Input. There is no device: the host sets the keys held,
// the touches and the mouse, and they stay so until it changes them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Menu = 319
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static Touch[] current = new Touch[0];
        static bool mouseDown;
        static Vector3 mousePos;

        public static Touch[] touches
        {
            get { return (Touch[])current.Clone(); }
        }

        public static Vector3 mousePosition
        {
            get { return mousePos; }
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseDown;
        }

        // Host: hold (true) or release (false) a key.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) keys.Add(key);
            else keys.Remove(key);
        }

        // Host: the fingers on the screen now (none: no touch).
        public static void SetTouches(params Touch[] fingers)
        {
            current = fingers == null ? new Touch[0] : (Touch[])fingers.Clone();
        }

        // Host: the left mouse button and the pointer's screen position.
        public static void SetMouse(bool down, Vector3 position)
        {
            mouseDown = down;
            mousePos = position;
        }

        internal static void Clear()
        {
            keys.Clear();
            current = new Touch[0];
            mouseDown = false;
            mousePos = Vector3.zero;
        }
    }
}
