// Stand-in for the game engine: coroutines and what they wait for.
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

    // Runs as a nested routine: it goes on as soon as keepWaiting is false, else checks each frame.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        double resumeAt;
        bool waiting;
        internal bool done;
        internal int lastFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        bool Ready()
        {
            switch (waitingFor)
            {
                case WaitForSeconds _: return Engine.time + 1e-6 >= resumeAt;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        // Runs the routine until it waits or ends.
        internal void Run()
        {
            lastFrame = Engine.frameCount;
            while (!done)
            {
                if (waiting && !Ready()) return;
                waiting = false;
                IEnumerator top = stack.Peek();
                bool more = top.MoveNext();
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) Stop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingFor = current;
                waiting = true;
                if (current is WaitForSeconds w) resumeAt = Engine.time + w.seconds;
                if (current is Coroutine c && c.done) continue;
                // null, and a wait for seconds, go on in a later frame at the earliest
                if (current is null || current is WaitForSeconds) return;
            }
        }
    }
}
