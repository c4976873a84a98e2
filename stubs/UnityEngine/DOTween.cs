// Stand-in for DOTween (DG.Tweening), which no package registry serves: a small tween engine with
// the shortcuts the game uses. A tween starts on the next frame from the value its target holds
// then, moves frame by frame over its duration, ends on the end value and then calls OnComplete and
// OnKill; a tween whose target was destroyed is dropped without a callback.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these five eases exist here; DOTween's Ease enum has many more, such as InOutSine or
    /// OutElastic.
    /// </summary>
    public enum Ease { Unset, Linear, OutQuad, InBack, OutBack }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete, onKill;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener To(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            Tweener t = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        /// <summary>
        /// Tweens advance by the delta the host passes, not scaled by Time.timeScale as in
        /// DOTween's default update.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (!t.target) { tweens.Remove(t); continue; }
                if (t.apply == null) t.apply = t.begin();
                t.elapsed += deltaTime;
                float p = t.duration <= 0 || t.elapsed >= t.duration ? 1 : t.elapsed / t.duration;
                t.apply(p >= 1 ? 1 : Eased(t.ease, p));
                if (p < 1) continue;
                tweens.Remove(t);
                foreach (TweenCallback callback in new[] { t.onComplete, t.onKill })
                {
                    if (callback == null) continue;
                    try { callback(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }

        static float Eased(Ease ease, float p)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InBack: return (s + 1) * p * p * p - s * p * p;
                case Ease.OutBack: return 1 + (s + 1) * (p - 1) * (p - 1) * (p - 1) + s * (p - 1) * (p - 1);
                default: return 1 - (1 - p) * (1 - p);
            }
        }

        internal static float Lerp(float a, float b, float p) { return p == 1 ? b : a + (b - a) * p; }
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float p) { return new Vector3(Lerp(a.x, b.x, p), Lerp(a.y, b.y, p), Lerp(a.z, b.z, p)); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, duration, () => { Vector3 from = target.localScale; return p => target.localScale = DOTween.Lerp(from, endValue, p); });
        }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, duration, () => { Vector3 from = target.localPosition; return p => target.localPosition = DOTween.Lerp(from, endValue, p); });
        }
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                float from = target.localPosition.x;
                return p => target.localPosition = new Vector3(DOTween.Lerp(from, endValue, p), target.localPosition.y, target.localPosition.z);
            });
        }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                float from = target.localPosition.y;
                return p => target.localPosition = new Vector3(target.localPosition.x, DOTween.Lerp(from, endValue, p), target.localPosition.z);
            });
        }

        // Types the end text over the duration.
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            return DOTween.To(target, duration, () => p => target.text = endValue.Substring(0, (int)Math.Round(endValue.Length * Math.Clamp(p, 0, 1))));
        }
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Color from = target.color;
                return p => target.color = new Color(DOTween.Lerp(from.r, endValue.r, p), DOTween.Lerp(from.g, endValue.g, p), DOTween.Lerp(from.b, endValue.b, p), DOTween.Lerp(from.a, endValue.a, p));
            });
        }
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                float from = target.color.a;
                return p => { Color c = target.color; c.a = DOTween.Lerp(from, endValue, p); target.color = c; };
            });
        }
    }
}

// DOTween's namespaces that the game names in its using lines.
namespace DG.Tweening.Core
{
    public static class DOTweenSettings
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions
    {
    }
}
