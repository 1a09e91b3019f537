// Stands in for part of the Unity engine: coroutines and what they can wait for.
// yield return null (or anything else not below): the next frame, after Update;
// WaitForSeconds: game time; WaitForEndOfFrame: the end of this frame; WaitForFixedUpdate: the next frame;
// an IEnumerator: runs it inside this one; a Coroutine: waits until it has finished.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class WaitForFixedUpdate
    {
    }

    public sealed class Coroutine
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Other }

        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        internal Wait wait;
        internal int frame;
        internal float until;
        internal Coroutine other;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            routines.Push(routine);
        }

        // Whether the frame loop may resume it now (endOfFrame: in the end-of-frame pass).
        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            if (endOfFrame) return wait == Wait.EndOfFrame;
            if (wait == Wait.EndOfFrame || frame >= EngineHost.frame) return false;
            if (wait == Wait.Seconds) return Time.time >= until;
            if (wait == Wait.Other) return other == null || other.done;
            return true;
        }

        // Runs until the next yield that waits, or to the end.
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = routines.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    done = true;
                    EngineHost.Report(e);
                    return;
                }
                if (done) return;
                if (!more)
                {
                    routines.Pop();
                    if (routines.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    routines.Push((IEnumerator)y);
                    continue;
                }
                frame = EngineHost.frame;
                other = y as Coroutine;
                if (y is WaitForSeconds)
                {
                    wait = Wait.Seconds;
                    until = Time.time + ((WaitForSeconds)y).seconds;
                }
                else if (y is WaitForEndOfFrame) wait = Wait.EndOfFrame;
                else if (other != null) wait = Wait.Other;
                else wait = Wait.NextFrame;
                return;
            }
        }
    }
}
