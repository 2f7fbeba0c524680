// Stand-in for the Unity engine's MonoBehaviour with its coroutines, Invoke and yield instructions.
// Coroutines are stepped by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    /// <summary>A running coroutine; stepped once a frame until its routine ends or it is stopped.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int lastFrame = -1;
        internal double resumeAt;
        internal Coroutine waitFor;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner; this.routine = routine; this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool Ready { get { return !done && lastFrame != Time.frameCount && Time.timeD + 1e-6 >= resumeAt && (waitFor == null || waitFor.done); } }

        internal void Step()
        {
            lastFrame = Time.frameCount;
            resumeAt = 0;
            waitFor = null;
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) resumeAt = Time.timeD + w.seconds;
                waitFor = y as Coroutine;
                return;
            }
            done = true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Begin((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[m.GetParameters().Length]), methodName);
        }

        private Coroutine Begin(IEnumerator routine, string methodName)
        {
            lock (Engine.gate)
            {
                if (!gameObject.activeInHierarchy)
                {
                    Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                    return null;
                }
                Coroutine c = new Coroutine(this, routine, methodName);
                Engine.coroutines.Add(c);
                c.Step();
                return c;
            }
        }

        public void StopCoroutine(string methodName)
        {
            lock (Engine.gate)
                foreach (Coroutine c in Engine.coroutines)
                    if (ReferenceEquals(c.owner, this) && c.methodName == methodName) c.done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            lock (Engine.gate)
                foreach (Coroutine c in Engine.coroutines)
                    if (ReferenceEquals(c.owner, this) && ReferenceEquals(c.routine, routine)) c.done = true;
        }

        public void StopAllCoroutines()
        {
            lock (Engine.gate)
                foreach (Coroutine c in Engine.coroutines)
                    if (ReferenceEquals(c.owner, this)) c.done = true;
        }

        /// <summary>Calls the named method after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            lock (Engine.gate) Engine.invokes.Add(new Engine.PendingInvoke { owner = this, method = methodName, due = Time.timeD + time, frame = Time.frameCount });
        }
    }
}
