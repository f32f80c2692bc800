// Stand-in for DOTween (DG.Tweening), the tweening library: its namespace and the members that
// src/ calls, no more. A tween changes its target each frame from its own input (duration, ease,
// scaled or unscaled time) until it ends; a hidden runner object drives the tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        Linear
    }

    public enum UpdateType
    {
        Normal
    }

    public class Tween
    {
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool independentUpdate;
        internal Action<float> apply;
        internal Func<bool> targetGone;
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>isIndependentUpdate: the tween runs on unscaled time, so a paused game does not stop it.</summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Swings the rotation by punch and back, vibrato times, dying down, and ends where it began.</summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 start = target.localRotation.eulerAngles;
            Tweener t = new Tweener { duration = duration };
            t.apply = p =>
            {
                float swing = (float)Math.Sin(p * vibrato * Math.PI);
                if (swing < 0) swing *= elasticity;
                target.localRotation = Quaternion.Euler(start + punch * (swing * (1 - p)));
            };
            t.targetGone = () => target == null;
            TweenRunner.Add(t);
            return t;
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner runner;
        private readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            runner.tweens.Add(t);
        }

        private void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.targetGone())
                {
                    tweens.Remove(t);
                    continue;
                }
                t.elapsed += t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
                float p = t.duration <= 0 ? 1 : Mathf.Clamp01(t.elapsed / t.duration);
                t.apply(t.ease == Ease.Linear ? p : 1 - (1 - p) * (1 - p));
                if (p >= 1) tweens.Remove(t);
            }
        }
    }
}
