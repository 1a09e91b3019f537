// Stands in for part of the Unity engine: MonoBehaviour, the game's scripts, and the life-cycle
// messages (Awake, OnEnable, Start, Update, OnDisable, OnApplicationPause, OnApplicationQuit) that
// the engine finds on them by reflection, public or not.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool onEnableCalled;
        [NonSerialized] LifeCycle messages;

        internal LifeCycle Messages
        {
            get { return messages ?? (messages = LifeCycle.Of(GetType())); }
        }

        // The object has become active in the hierarchy: Awake the first time, then OnEnable; after
        // the first Awake, OnApplicationPause(false), as Unity sends it to every script that starts.
        internal void Wake()
        {
            bool first = !awoken;
            if (first)
            {
                awoken = true;
                EngineHost.Call(this, Messages.awake, null);
            }
            if (enabled && !onEnableCalled && !destroyed && owner.activeInHierarchy)
            {
                onEnableCalled = true;
                EngineHost.Call(this, Messages.onEnable, null);
            }
            if (first && !destroyed) EngineHost.Call(this, Messages.onApplicationPause, new object[] { false });
        }

        internal void Sleep()
        {
            EngineHost.StopCoroutines(this);
            if (onEnableCalled)
            {
                onEnableCalled = false;
                EngineHost.Call(this, Messages.onDisable, null);
            }
        }

        internal override void EnabledChanged()
        {
            if (owner == null || !awoken || !owner.activeInHierarchy) return;
            if (enabled && !onEnableCalled)
            {
                onEnableCalled = true;
                EngineHost.Call(this, Messages.onEnable, null);
            }
            else if (!enabled && onEnableCalled)
            {
                onEnableCalled = false;
                EngineHost.Call(this, Messages.onDisable, null);
            }
        }

        // Runs the routine up to its first yield at once; the frame loop resumes it.
        // As in Unity, an inactive object cannot start one.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (owner == null || !owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    // The life-cycle methods one script type has, cached per type.
    internal sealed class LifeCycle
    {
        static readonly Dictionary<Type, LifeCycle> cache = new Dictionary<Type, LifeCycle>();

        internal MethodInfo awake, onEnable, start, update, onDisable, onApplicationPause, onApplicationQuit;

        internal static LifeCycle Of(Type type)
        {
            LifeCycle l;
            if (!cache.TryGetValue(type, out l))
            {
                l = new LifeCycle();
                l.awake = Find(type, "Awake", 0);
                l.onEnable = Find(type, "OnEnable", 0);
                l.start = Find(type, "Start", 0);
                l.update = Find(type, "Update", 0);
                l.onDisable = Find(type, "OnDisable", 0);
                l.onApplicationPause = Find(type, "OnApplicationPause", 1);
                l.onApplicationQuit = Find(type, "OnApplicationQuit", 0);
                cache[type] = l;
            }
            return l;
        }

        static MethodInfo Find(Type type, string name, int parameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters) return m;
                }
            }
            return null;
        }
    }
}
