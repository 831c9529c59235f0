// Stands in for UnityEngine's coroutine machinery: Coroutine, YieldInstruction, WaitForSeconds,
// WaitForEndOfFrame and CustomYieldInstruction. A coroutine resumes each frame after Update
// (or at the end of the frame), runs nested IEnumerators in place and dies with its host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Yieldable while keepWaiting is true (WWW is one).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour host;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator Root;
        object wait;
        double resumeAt;
        int steppedFrame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour host, IEnumerator routine)
        {
            this.host = host;
            Root = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            host.routines.Remove(this);
        }

        /// <summary>Whether the coroutine resumes now: in the frame's coroutine pass, or at its end.</summary>
        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || steppedFrame == Time.frameCount) return false;
            if (wait is WaitForSeconds) return Time.timeAsDouble >= resumeAt - 1e-6;
            if (wait is AsyncOperation op) return op.isDone;
            if (wait is Coroutine c) return c.done;
            return true;
        }

        internal void Step()
        {
            steppedFrame = Time.frameCount;
            while (!done)
            {
                if (host.destroyed || host.gameObject == null || !host.gameObject.activeInHierarchy)
                {
                    Stop();
                    return;
                }
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                wait = y;
                if (y is WaitForSeconds ws) resumeAt = Time.timeAsDouble + ws.seconds;
                return;
            }
        }
    }
}
