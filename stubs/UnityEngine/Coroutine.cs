// Stand-in for Unity's coroutines and yield instructions, resumed by the stand-in's frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        private object waitingOn;
        private int resumeFrame;
        private float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Holds(IEnumerator routine)
        {
            return stack.Contains(routine);
        }

        internal void Wait(object instruction)
        {
            waitingOn = instruction;
            resumeFrame = Time.frameCount + 1;
            if (instruction is WaitForSeconds w) resumeAt = Time.time + w.seconds;
            if (instruction is WaitForSecondsRealtime r) resumeAt = Time.realtimeSinceStartup + r.waitTime;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (endOfFrame != waitingOn is WaitForEndOfFrame) return false;
            switch (waitingOn)
            {
                case WaitForSeconds _:
                    return Time.time >= resumeAt;
                case WaitForSecondsRealtime _:
                    return Time.realtimeSinceStartup >= resumeAt;
                case CustomYieldInstruction y:
                    return !y.keepWaiting;
                case Coroutine other:
                    return other.done;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return Time.frameCount >= resumeFrame || endOfFrame;
            }
        }

        /// <summary>Whether it resumes within two seconds of game time (a download in flight: yes, RunUntilIdle
        /// waits for it): what keeps the scene busy.</summary>
        internal bool Soon()
        {
            switch (waitingOn)
            {
                case WaitForSeconds _:
                    return resumeAt - Time.time <= 2;
                case WaitForSecondsRealtime _:
                    return resumeAt - Time.realtimeSinceStartup <= 2;
                case WWW _:
                    return true;
                case CustomYieldInstruction y:
                    return !y.keepWaiting;
                case Coroutine _:
                    return false;
                default:
                    return true;
            }
        }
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

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public override bool keepWaiting => false;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
    }
}
