// Stand-in for DOTween (DG.Tweening): the tweens, eases and shortcuts that the game's scripts call,
// moving values over frame time. Not DOTween.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, Linear, OutElastic, OutBack, InOutBack, OutBounce }

    public enum RotateMode { Fast, LocalAxisAdd }

    public class Tweener
    {
        internal readonly Object target;
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        float delay, elapsed;
        bool forever;
        Ease ease = Ease.OutQuad;
        bool playing = true;
        TweenCallback onComplete;

        // begin takes the start value when the delay ends and gives what sets the value at an eased 0..1.
        internal Tweener(Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            DOTween.Add(this);
        }

        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        // The scripts only loop for ever (-1).
        public Tweener SetLoops(int loops) { forever = loops < 0; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        internal void Pause() { playing = false; }

        internal void Restart()
        {
            apply?.Invoke(0);
            elapsed = 0;
            playing = true;
        }

        // Moves the tween on; true once it has ended.
        internal bool Update(float dt)
        {
            if (!playing) return false;
            elapsed += dt;
            if (elapsed < delay) return false;
            if (apply == null) apply = begin();
            float t = duration > 0 ? (elapsed - delay) / duration : 1;
            for (; t >= 1 && forever; t -= 1) elapsed -= duration;
            apply(t >= 1 ? 1 : Eval(ease, t));
            if (t < 1) return false;
            onComplete?.Invoke();
            return true;
        }

        static float Eval(Ease ease, float t)
        {
            const float c1 = 1.70158f, c2 = c1 * 1.525f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack: return 1 + (c1 + 1) * Pow(t - 1, 3) + c1 * Pow(t - 1, 2);
                case Ease.InOutBack:
                    return t < 0.5f ? Pow(2 * t, 2) * ((c2 + 1) * 2 * t - c2) / 2
                                    : (Pow(2 * t - 2, 2) * ((c2 + 1) * (2 * t - 2) + c2) + 2) / 2;
                case Ease.OutElastic:
                    return t == 0 ? 0 : Pow(2, -10 * t) * (float)Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1;
                case Ease.OutBounce:
                    const float n = 7.5625f, d = 2.75f;
                    if (t < 1 / d) return n * t * t;
                    if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
                    if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
                    return n * (t -= 2.625f / d) * t + 0.984375f;
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        static float Pow(float x, float p) { return (float)Math.Pow(x, p); }
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static Runner runner;

        internal static void Add(Tweener tween)
        {
            if (runner == null) runner = new GameObject("[DOTween]").AddComponent<Runner>();
            tweens.Add(tween);
        }

        internal static List<Tweener> Of(object target) { return tweens.Where(t => ReferenceEquals(t.target, target)).ToList(); }

        public static void Kill(object target) { tweens.RemoveAll(t => ReferenceEquals(t.target, target)); }

        // Runs the tweens each frame; a scene load ends it, and with their targets, the tweens.
        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tweener tween in tweens.ToList())
                {
                    if (!tweens.Contains(tween)) continue;
                    if (tween.target == null || tween.Update(Time.deltaTime)) tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Object target, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = get(), to = end(from);
                return t => set(from + (to - from) * t);
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, from => endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, from => endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // RotateMode.Fast moves each euler angle straight to its end value here, so going from
            // 350 to 10 degrees turns back 340 degrees, unlike DOTween, which takes the shortest
            // way.
            return To(target, () => target.eulerAngles, v => target.eulerAngles = v,
                      from => mode == RotateMode.LocalAxisAdd ? from + endValue : endValue, duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DORotate(target, endValue, duration, mode);
        }

        // numJumps arcs of height jumpPower on the way to endValue.
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return t =>
                {
                    float arc = t * numJumps % 1;
                    target.localPosition = from + (endValue - from) * t + new Vector3(0, jumpPower * 4 * arc * (1 - arc));
                };
            });
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color from = target.color;
                return t => target.color = new Color(from.r + (endValue.r - from.r) * t, from.g + (endValue.g - from.g) * t,
                                                     from.b + (endValue.b - from.b) * t, from.a + (endValue.a - from.a) * t);
            });
        }

        public static void DOPause(this Component target) { DOTween.Of(target).ForEach(t => t.Pause()); }

        /// <summary>
        /// includeDelay is ignored: a restarted tween always waits its delay again, unlike DOTween,
        /// where false skips the delay.
        /// </summary>
        public static void DORestart(this Component target, bool includeDelay = true) { DOTween.Of(target).ForEach(t => t.Restart()); }

        /// <summary>
        /// complete is ignored: the tweens are dropped where they stand, with no end value set and
        /// no OnComplete, unlike DOTween, where true completes them first.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false) { DOTween.Kill(target); }
    }
}
