// Stand-in for DOTween's shortcuts (DG.Tweening): the tweens the code starts on Transform, the UI (Graphic,
// CanvasGroup, ScrollRect) and SpriteRenderer; each moves the target's value from where it is when it starts.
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
            return new Tweener(target, duration, () => new[] { target.localScale.y }, v =>
            {
                Vector3 scale = target.localScale;
                scale.y = v[0];
                target.localScale = scale;
            }, new[] { endValue });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => Values(target.localPosition),
                v => target.localPosition = new Vector3(v[0], v[1], v[2]), Values(endValue));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => new[] { target.localPosition.y }, v =>
            {
                Vector3 position = target.localPosition;
                position.y = v[0];
                target.localPosition = position;
            }, new[] { endValue });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, () => Values(target.localEulerAngles),
                v => target.localEulerAngles = new Vector3(v[0], v[1], v[2]), Values(endValue), true);
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return new Tweener(target, duration, () => Values(target.localScale),
                v => target.localScale = new Vector3(v[0], v[1], v[2]), Values(punch), vibrato, elasticity);
        }

        internal static float[] Values(Vector3 v)
        {
            return new[] { v.x, v.y, v.z };
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => new[] { target.alpha }, v => target.alpha = v[0], new[] { endValue });
        }

        // Image's DOFade and DOColor, and SkeletonGraphic's DOColor.
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => new[] { target.color.a }, v =>
            {
                Color color = target.color;
                color.a = v[0];
                target.color = color;
            }, new[] { endValue });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () => Values(target.color),
                v => target.color = new Color(v[0], v[1], v[2], v[3]), Values(endValue));
        }

        public static Tweener DOHorizontalNormalizedPos(this ScrollRect target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => new[] { target.horizontalNormalizedPosition },
                v => target.horizontalNormalizedPosition = v[0], new[] { endValue });
        }

        public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => new[] { target.verticalNormalizedPosition },
                v => target.verticalNormalizedPosition = v[0], new[] { endValue });
        }

        internal static float[] Values(Color c)
        {
            return new[] { c.r, c.g, c.b, c.a };
        }
    }

    public static class DOTweenModuleSprite
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => new[] { target.color.a }, v =>
            {
                Color color = target.color;
                color.a = v[0];
                target.color = color;
            }, new[] { endValue });
        }
    }
}
