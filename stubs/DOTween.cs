// Replacement for DOTween (DG.Tweening): tweens move their value over their duration on the stand-in's
// frames (ease OutQuad) and call OnComplete at the end; a Sequence plays its appended tweens one after another,
// then its own OnComplete. SetUpdate(true) runs on unscaled time. A tween whose target is destroyed is killed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration, elapsed;
        internal bool bUnscaled, bStarted, bDone;
        internal TweenCallback onComplete;
        internal UnityEngine.Object target;
        internal Action begin;
        internal Action<float> apply;

        internal void Finish()
        {
            bDone = true;
            onComplete?.Invoke();
        }

        internal virtual void Advance(float dt)
        {
            if (!bStarted) { bStarted = true; begin?.Invoke(); }
            elapsed += dt;
            float t = duration <= 0 ? 1f : Math.Min(1f, elapsed / duration);
            apply(t);
            if (t >= 1f) Finish();
        }
    }

    public class Tweener : Tween
    {
    }

    public class Sequence : Tween
    {
        readonly Queue<Tween> queue = new Queue<Tween>();

        public Sequence Append(Tween t)
        {
            if (bStarted) return this;
            DOTween.tweens.Remove(t);
            queue.Enqueue(t);
            return this;
        }

        internal override void Advance(float dt)
        {
            bStarted = true;
            while (queue.Count > 0)
            {
                var t = queue.Peek();
                if (!t.bDone && Alive(t)) t.Advance(dt);
                if (!t.bDone && Alive(t)) return;
                queue.Dequeue();
                dt = 0;
            }
            Finish();
        }

        internal static bool Alive(Tween t) { return t.target is null || t.target; }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Does nothing here; DOTween's Init sets up its engine and returns a settings object, not
        /// void.
        /// </summary>
        public static void Init() { }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            tweens.Add(s);
            return s;
        }

        internal static Tweener To(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            tweens.Add(t);
            return t;
        }

        internal static void Tick(float dt, float unscaledDt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.bDone) continue;
                if (!DG.Tweening.Sequence.Alive(t)) { t.bDone = true; continue; }
                t.Advance(t.bUnscaled ? unscaledDt : dt);
            }
            tweens.RemoveAll(t => t.bDone);
        }

        internal static float Ease(float t) { return 1f - (1f - t) * (1f - t); }
        internal static float Lerp(float a, float b, float t) { return a + (b - a) * Ease(t); }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.bUnscaled = isIndependentUpdate; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Axis(Transform tr, float duration, Func<Vector3> get, Func<Vector3, float> axis, Action<Vector3> set, Func<Vector3, float, Vector3> with, float end)
        {
            float from = 0;
            return DOTween.To(tr, duration, () => from = axis(get()), t => set(with(get(), DOTween.Lerp(from, end, t))));
        }

        /// <summary>
        /// snapping is ignored here and in the two local moves below; in DOTween, true rounds the
        /// tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMoveX(this Transform tr, float endValue, float duration, bool snapping = false)
        {
            return Axis(tr, duration, () => tr.position, v => v.x, v => tr.position = v, (v, f) => new Vector3(f, v.y, v.z), endValue);
        }

        public static Tweener DOLocalMoveX(this Transform tr, float endValue, float duration, bool snapping = false)
        {
            return Axis(tr, duration, () => tr.localPosition, v => v.x, v => tr.localPosition = v, (v, f) => new Vector3(f, v.y, v.z), endValue);
        }

        public static Tweener DOLocalMoveY(this Transform tr, float endValue, float duration, bool snapping = false)
        {
            return Axis(tr, duration, () => tr.localPosition, v => v.y, v => tr.localPosition = v, (v, f) => new Vector3(v.x, f, v.z), endValue);
        }

        public static Tweener DOScaleY(this Transform tr, float endValue, float duration)
        {
            return Axis(tr, duration, () => tr.localScale, v => v.y, v => tr.localScale = v, (v, f) => new Vector3(v.x, f, v.z), endValue);
        }

        public static Tweener DOScale(this Transform tr, float endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.To(tr, duration, () => from = tr.localScale, t => tr.localScale = new Vector3(
                DOTween.Lerp(from.x, endValue, t), DOTween.Lerp(from.y, endValue, t), DOTween.Lerp(from.z, endValue, t)));
        }

        /// Shakes the scale by punch, vibrato times, and comes back to where it started.
        public static Tweener DOPunchScale(this Transform tr, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            // elasticity is ignored here; in DOTween it sets how far the scale swings past its
            // start on the way back.
            Vector3 from = Vector3.zero;
            return DOTween.To(tr, duration, () => from = tr.localScale,
                t => tr.localScale = from + punch * ((float)Math.Sin(t * Math.PI * Math.Max(1, vibrato)) * (1f - t)));
        }

        public static Tweener DOFade(this Text text, float endValue, float duration) { return Fade(text, endValue, duration); }
        public static Tweener DOFade(this Image image, float endValue, float duration) { return Fade(image, endValue, duration); }

        static Tweener Fade(Graphic g, float endValue, float duration)
        {
            float from = 0;
            return DOTween.To(g, duration, () => from = g.color.a,
                t => g.color = new Color(g.color.r, g.color.g, g.color.b, DOTween.Lerp(from, endValue, t)));
        }
    }
}
