// Replacement for DOTween (namespace DG.Tweening), which no registry serves: tweens interpolate
// from the value they start at over the frames that the engine stand-in runs, in game time or
// unscaled time, and call OnComplete at the end. Loading a scene kills every tween.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal static List<Tween> all = new List<Tween>();
        internal object target;
        internal float duration, delay, elapsed;
        internal bool unscaled, started;
        internal Action begin;
        internal Action<float> apply;
        TweenCallback complete;

        public Tween OnComplete(TweenCallback action)
        {
            complete = action;
            return this;
        }

        public Tween SetDelay(float seconds)
        {
            delay = seconds;
            return this;
        }

        // true: the tween runs on unscaled time.
        public Tween SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }

        internal static void Update()
        {
            foreach (var t in all.ToArray())
            {
                t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                if (t.elapsed < t.delay || !all.Contains(t))
                {
                    continue;
                }
                if (!t.started)
                {
                    t.started = true;
                    t.begin?.Invoke();
                }
                // Progress runs linearly in this stub, unlike DOTween, whose default ease is
                // OutQuad.
                float progress = t.duration > 0 ? Math.Min(1, (t.elapsed - t.delay) / t.duration) : 1;
                t.apply?.Invoke(progress);
                if (progress >= 1)
                {
                    all.Remove(t);
                    t.complete?.Invoke();
                }
            }
        }

        internal static Tween To<T>(object target, float duration, Func<T> get, Action<T> set, Func<T, float, T> value)
        {
            T from = default;
            var tween = new Tween { target = target, duration = duration, begin = () => from = get(), apply = p => set(value(from, p)) };
            all.Add(tween);
            return tween;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var tween = new Tween { delay = delay, unscaled = ignoreTimeScale }.OnComplete(callback);
            Tween.all.Add(tween);
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOColor(this Image target, Color endValue, float duration)
        {
            return Tween.To(target, duration, () => target.color, c => target.color = c, (from, p) => Color.Lerp(from, endValue, p));
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tween.To(target, duration, () => target.position, v => target.position = v, (from, p) => Vector3.Lerp(from, endValue, p));
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // The Euler angles are lerped straight to the end value here, unlike DOTween's default
            // rotate mode, which takes the shortest way round.
            return Tween.To(target, duration, () => target.eulerAngles, v => target.eulerAngles = v, (from, p) => Vector3.Lerp(from, endValue, p));
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tween.To(target, duration, () => target.localScale, v => target.localScale = v, (from, p) => Vector3.Lerp(from, endValue, p));
        }

        // Swings the scale vibrato times with a fading strength and ends at the start scale.
        public static Tween DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            // The randomness argument is ignored and the shake is a fixed sine, unlike DOTween,
            // which randomises the shake.
            return Tween.To(target, duration, () => target.localScale, v => target.localScale = v,
                (from, p) => from + Vector3.one * (strength * (1 - p) * MathF.Sin(p * vibrato * MathF.PI)));
        }

        public static void DOKill(this Transform target)
        {
            Tween.all.RemoveAll(t => t.target == target);
        }
    }
}
