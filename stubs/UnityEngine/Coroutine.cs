// Stand-in for Unity's coroutines and yield instructions, resumed by the stand-in's frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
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

        internal void Wait(object instruction)
        {
            waitingOn = instruction;
            resumeFrame = Time.frameCount + 1;
            if (instruction is WaitForSeconds w) resumeAt = Time.time + w.seconds;
            if (instruction is WaitForSecondsRealtime r) resumeAt = Time.unscaledTime + r.seconds;
        }

        internal bool Ready()
        {
            switch (waitingOn)
            {
                case WaitForSeconds _:
                    return Time.time >= resumeAt;
                case WaitForSecondsRealtime _:
                    return Time.unscaledTime >= resumeAt;
                case WWW www:
                    return www.isDone;
                default:
                    // A yielded Coroutine lands here and resumes on the next frame, unlike Unity,
                    // which waits until that coroutine has finished.
                    return Time.frameCount >= resumeFrame;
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
                    return resumeAt - Time.unscaledTime <= 2;
                default:
                    return true;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
