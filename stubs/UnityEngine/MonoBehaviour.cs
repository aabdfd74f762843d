// Stand-in for the Unity engine: MonoBehaviour, coroutines, yield instructions and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Console.WriteLine($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, root = routine };
            co.stack.Push(routine);
            World.coroutines.Add(co);
            co.Step();
            return co;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in World.coroutines) if (co.owner == this && co.root == routine) co.done = true;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() => World.StopCoroutines(this);

        public void Invoke(string methodName, float time) => World.invokes.Add(new World.Timer(this, methodName, time));
        public void CancelInvoke() => World.invokes.ForEach(t => { if (t.owner == this) t.cancelled = true; });
        public void CancelInvoke(string methodName) => World.invokes.ForEach(t => { if (t.owner == this && t.method == methodName) t.cancelled = true; });
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done, endOfFrame;

        internal bool Ready(bool endPhase)
        {
            if (done || endOfFrame != endPhase) return false;
            if (endPhase) return true;
            if (World.frame < frame || Time.timeD + 1e-6 < until) return false;
            switch (wait)
            {
                case Coroutine c: return c.done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        // runs the routine up to its next yield
        internal void Step()
        {
            wait = null; until = 0; endOfFrame = false;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { World.LogException(e); done = true; return; }
                if (done) return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count > 0) continue;
                    done = true;
                    // a routine waiting on this one goes on in the same frame
                    foreach (Coroutine co in World.coroutines.ToArray()) if (co.wait == this && !co.done) co.Step();
                    return;
                }
                object y = top.Current;
                frame = World.frame + 1;
                switch (y)
                {
                    case CustomYieldInstruction cy: wait = cy; frame = 0; if (!cy.keepWaiting) continue; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    case Coroutine c: if (c.done) continue; wait = c; frame = 0; return;
                    case WaitForSeconds w: until = Time.timeD + w.seconds; return;
                    case WaitForEndOfFrame _: endOfFrame = true; return;
                    case AsyncOperation op: wait = op; frame = 0; if (op.isDone) continue; return;
                    default: return;
                }
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double until;
        public WaitForSecondsRealtime(float time) { until = Time.unscaledTimeD + time; }
        public override bool keepWaiting => Time.unscaledTimeD + 1e-6 < until;
    }

    /// <summary>
    /// Holds only the two flags, set from this assembly; Unity's AsyncOperation also has a
    /// completed event, allowSceneActivation and priority, which this stub lacks.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
