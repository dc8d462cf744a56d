// Stand-in for DOTween (DG.Tweening); not DOTween's code. The tweens that the game's scripts make,
// advanced each frame on scaled time by the engine stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public class Tween
    {
        public TweenCallback onComplete;
        internal object target;
        internal float duration, elapsed;
        internal Action start;
        internal Action<float> apply;

        // Advances the tween; true once it has completed.
        internal virtual bool Step(float dt)
        {
            if (elapsed == 0) start?.Invoke();
            elapsed += dt;
            // Progress here is linear, unlike DOTween, whose default ease is OutQuad.
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(t);
            if (t < 1) return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add(t);
            return this;
        }

        internal override bool Step(float dt)
        {
            if (items.Count > 0 && items[0].Step(dt)) items.RemoveAt(0);
            if (items.Count > 0) return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        public static int Kill(object targetOrId)
        {
            return tweens.RemoveAll(t => Equals(t.target, targetOrId));
        }

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        internal static void Tick(float dt)
        {
            foreach (var t in tweens.ToList())
                if (tweens.Contains(t) && t.Step(dt)) tweens.Remove(t);
        }
    }

    public static class TweenExtensions
    {
        // As DOTween's, a null tween is passed over; complete jumps the tween to its end first.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !DOTween.tweens.Remove(t)) return;
            if (complete) t.Step(float.MaxValue);
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Make(object target, float duration, Action start, Action<float> apply) =>
            DOTween.Add(new Tweener { target = target, duration = duration, start = start, apply = apply });

        // One hop of jumpPower that ends exactly at endValue.
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return Make(t, duration, () => from = t.position,
                f => t.position = from + (endValue - from) * f + Vector3.up * (jumpPower * 4 * f * (1 - f)));
        }

        /// <summary>
        /// The mode is ignored and endValue is applied on top of the starting rotation, whereas
        /// DOTween's Fast mode ends at endValue itself.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion from = Quaternion.identity;
            return Make(t, duration, () => from = t.localRotation, f => t.localRotation = from * Quaternion.Euler(endValue * f));
        }

        // Blendable: each step adds its share of the move, so several moves add up.
        public static Tweener DOBlendableMoveBy(this Transform t, Vector3 byValue, float duration)
        {
            float done = 0;
            return Make(t, duration, null, f => { t.position = t.position + byValue * (f - done); done = f; });
        }

        public static Tweener DOFade(this TMPro.TextMeshPro t, float endValue, float duration)
        {
            float from = 0;
            return Make(t, duration, () => from = t.color.a, f => t.color = new Color(t.color.r, t.color.g, t.color.b, from + (endValue - from) * f));
        }
    }
}
