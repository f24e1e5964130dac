// Stand-in for DOTween (DG.Tweening): each tween sets its end value at once; a shake leaves the position as it was.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutCubic
    }

    public class Tween
    {
        public Ease ease;
    }

    public class Tweener : Tween
    {
    }

    public class Sequence : Tween
    {
        /// <summary>
        /// AppendInterval, Append and Join ignore their argument and build no timeline here; in
        /// DOTween they add a delay or a tween to the sequence.
        /// </summary>
        public Sequence AppendInterval(float interval) => this;
        public Sequence Append(Tween t) => this;
        public Sequence Join(Tween t) => this;
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();
    }

    public static class TweenExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            target.orthographicSize = endValue;
            return new Tweener();
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            target.color = new Color(target.color.r, target.color.g, target.color.b, endValue);
            return new Tweener();
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut) => new Tweener();
    }
}
