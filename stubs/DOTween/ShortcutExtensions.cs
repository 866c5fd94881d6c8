// Stand-in for DOTween's shortcuts (DG.Tweening): the tweens the code starts on Transform, the UI (Graphic,
// CanvasGroup, ScrollRect) and SpriteRenderer; each moves the target's value from where it is when it starts.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => Values(target.localScale),
                v => target.localScale = new Vector3(v[0], v[1], v[2]), Values(endValue));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localScale.y,
                y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => Values(target.localPosition),
                v => target.localPosition = new Vector3(v[0], v[1], v[2]), Values(endValue));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localPosition.y,
                y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue);
        }

        /// <summary>
        /// The mode argument is ignored. Every rotation here takes the shortest way round, which
        /// DOTween does only for Fast.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, () => Values(target.localEulerAngles),
                v => target.localEulerAngles = new Vector3(v[0], v[1], v[2]), Values(endValue), true);
        }

        /// <summary>
        /// There is no elasticity parameter, unlike DOTween's DOPunchScale, which takes one after
        /// vibrato (default 1).
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10)
        {
            return new Tweener(target, duration, () => Values(target.localScale),
                v => target.localScale = new Vector3(v[0], v[1], v[2]), Values(punch), vibrato);
        }

        private static float[] Values(Vector3 v)
        {
            return new[] { v.x, v.y, v.z };
        }

        // A tween of one float value.
        internal static Tweener To(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float endValue)
        {
            return new Tweener(target, duration, () => new[] { get() }, v => set(v[0]), new[] { endValue });
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ShortcutExtensions.To(target, duration, () => target.alpha, a => target.alpha = a, endValue);
        }

        // Image's DOFade and DOColor, and SkeletonGraphic's DOColor.
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.To(target, duration, () => target.color.a,
                a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () => Values(target.color),
                v => target.color = new Color(v[0], v[1], v[2], v[3]), Values(endValue));
        }

        public static Tweener DOHorizontalNormalizedPos(this ScrollRect target, float endValue, float duration)
        {
            return ShortcutExtensions.To(target, duration, () => target.horizontalNormalizedPosition,
                p => target.horizontalNormalizedPosition = p, endValue);
        }

        public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration)
        {
            return ShortcutExtensions.To(target, duration, () => target.verticalNormalizedPosition,
                p => target.verticalNormalizedPosition = p, endValue);
        }

        private static float[] Values(Color c)
        {
            return new[] { c.r, c.g, c.b, c.a };
        }
    }

    public static class DOTweenModuleSprite
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return ShortcutExtensions.To(target, duration, () => target.color.a,
                a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue);
        }
    }
}
