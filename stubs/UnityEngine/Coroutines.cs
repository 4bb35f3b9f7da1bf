// Stands in for the Unity engine: Coroutine, YieldInstruction and the wait instructions, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float waitTime;
        float until = -1f;

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public override bool keepWaiting
        {
            get
            {
                if (until < 0f)
                {
                    // Measured on Time.time here; Unity's WaitForSecondsRealtime counts unscaled
                    // real time.
                    until = Time.time + waitTime;
                }
                if (!Time.Reached(until))
                {
                    return true;
                }
                until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool done;
        float prog;

        /// <summary>
        /// Internal here, so only the stub can read it; in Unity isDone is public.
        /// </summary>
        internal bool isDone { get { return done; } set { done = value; if (value) prog = 1f; } }
        public float progress { get { return prog; } internal set { prog = value; } }
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        enum Wait { Frame, Seconds, Fixed, Routine, Operation }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string method;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Wait wait;
        int frame;
        float until;
        object waitOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string method)
        {
            this.owner = owner;
            this.root = root;
            this.method = method;
            stack.Push(root);
        }

        // phase: 0 = after Update, 2 = after FixedUpdate
        internal bool Ready(int phase)
        {
            switch (wait)
            {
                case Wait.Frame: return phase == 0 && frame < Time.frameCount;
                case Wait.Seconds: return phase == 0 && frame < Time.frameCount && Time.Reached(until);
                case Wait.Fixed: return phase == 2;
                case Wait.Routine: return phase == 0 && ((Coroutine)waitOn).done;
                default: return phase == 0 && ((AsyncOperation)waitOn).isDone;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        done = true;
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                frame = Time.frameCount;
                switch (y)
                {
                    case IEnumerator e:
                        stack.Push(e);
                        continue;
                    case WaitForSeconds s:
                        wait = Wait.Seconds;
                        until = Time.time + s.seconds;
                        return;
                    case WaitForFixedUpdate _:
                        wait = Wait.Fixed;
                        return;
                    case Coroutine c:
                        wait = Wait.Routine;
                        waitOn = c;
                        return;
                    case AsyncOperation op:
                        wait = Wait.Operation;
                        waitOn = op;
                        return;
                    default:
                        wait = Wait.Frame;
                        return;
                }
            }
        }
    }
}
