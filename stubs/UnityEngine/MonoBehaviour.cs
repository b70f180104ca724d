// A stand-in for the Unity engine: MonoBehaviour with Invoke by method name and coroutines,
// both in scaled time and run by the frame loop in StandIn.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// A coroutine that yields this resumes in the next frame's coroutine pass in this stub, unlike
    /// Unity, which resumes it at the end of the same frame.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float waitUntil;
        internal int stepFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public void Invoke(string methodName, float time) { StandIn.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { StandIn.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { StandIn.invokes.RemoveAll(i => i.owner == (object)this); }
        public void CancelInvoke(string methodName) { StandIn.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
        public bool IsInvoking() { return StandIn.invokes.Exists(i => i.owner == (object)this); }
        public bool IsInvoking(string methodName) { return StandIn.invokes.Exists(i => i.owner == (object)this && i.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            StandIn.coroutines.Add(co);
            StandIn.Step(co);
            return co;
        }
        /// <summary>Only stops coroutines started by name, and none are: as in Unity, an IEnumerator one goes on.</summary>
        public void StopCoroutine(string methodName) { }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { foreach (var co in StandIn.coroutines) if (co.owner == (object)this) co.done = true; }
    }
}
