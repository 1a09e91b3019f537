// Stands in for part of the Unity engine: its player loop. The host (example/Play, the tests) builds
// the objects a scene would hold and drives the frames through EngineHost; this file is that API.
// Input set by the host (Input.SetKey, SetTouches, SetMouse) stays as set until the host changes it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static int frame;

        // Exceptions thrown by the game's scripts during engine calls; as in Unity they are
        // logged and the frame goes on.
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // Objects with no parent, in creation order.
        public static IEnumerable<GameObject> Roots
        {
            get
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.destroyed && go.transform.parentT == null) yield return go;
                }
            }
        }

        // One frame: pending Start()s, Update() on every active and enabled script (in creation
        // order), coroutines waiting for the next frame or for their time, then those waiting for
        // the end of the frame, then the Destroy()s of the frame.
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.started || !b.awoken || !Live(b)) continue;
                    b.started = true;
                    any = true;
                    Call(b, b.Messages.start, null);
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && Live(b)) Call(b, b.Messages.update, null);
            }
            Resume(false);
            Resume(true);

            foreach (Object o in toDestroy)
            {
                o.destroyed = true;
            }
            toDestroy.Clear();
        }

        public static void ApplicationPause(bool paused)
        {
            Send(true, paused);
        }

        // Sends OnApplicationQuit, then saves PlayerPrefs as Unity does when it quits.
        public static void ApplicationQuit()
        {
            Send(false, false);
            PlayerPrefs.Save();
        }

        // Forgets every object (they become "null"), coroutine, input, time and record.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            Exceptions.Clear();
            frame = 0;
            Time.deltaTime = 0f;
            Time.time = 0f;
            Input.Clear();
            Application.Clear();
            Social.Shown.Clear();
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.owner.activeInHierarchy;
        }

        static void Send(bool pause, bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.destroyed || !b.owner.activeInHierarchy) continue;
                if (pause) Call(b, b.Messages.onApplicationPause, new object[] { paused });
                else Call(b, b.Messages.onApplicationQuit, null);
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.Ready(endOfFrame)) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)b) c.done = true;
            }
        }

        // The object and its active children have become active in the hierarchy.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.destroyed && go.activeInHierarchy) b.Wake();
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.owner.active && child.owner.activeInHierarchy) Activate(child.owner);
            }
        }

        // The object and its active children are no longer active in the hierarchy.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.destroyed) b.Sleep();
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.owner.active) Deactivate(child.owner);
            }
        }

        // Calls a script's method; an exception is logged and kept, and the caller goes on.
        internal static void Call(MonoBehaviour target, MethodInfo method, object[] args)
        {
            if (method == null) return;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Console.Error.WriteLine(e);
        }
    }
}
