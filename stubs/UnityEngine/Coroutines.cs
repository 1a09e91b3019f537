// Stands in for part of the Unity engine: coroutines and what they can wait for.
// yield return null (or anything else not below): the next frame, after Update;
// WaitForSeconds: game time; WaitForEndOfFrame: the end of this frame; WaitForFixedUpdate: the next frame.
using System;
using System.Collections;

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
        internal enum Wait { NextFrame, Seconds, EndOfFrame }

        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal Wait wait;
        internal int frame;
        internal float until;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // Whether the frame loop may resume it now (endOfFrame: in the end-of-frame pass).
        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            if (endOfFrame) return wait == Wait.EndOfFrame;
            if (wait == Wait.EndOfFrame || frame >= EngineHost.frame) return false;
            return wait != Wait.Seconds || Time.time >= until;
        }

        // Runs until the next yield, or to the end.
        internal void Step()
        {
            if (done) return;
            bool more;
            try
            {
                more = routine.MoveNext();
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
                done = true;
                return;
            }
            object y = routine.Current;
            frame = EngineHost.frame;
            if (y is WaitForSeconds)
            {
                wait = Wait.Seconds;
                until = Time.time + ((WaitForSeconds)y).seconds;
            }
            else if (y is WaitForEndOfFrame) wait = Wait.EndOfFrame;
            else wait = Wait.NextFrame;
        }
    }
}
