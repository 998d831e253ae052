// Stand-in for DOTween: the DO... shortcuts the scripts call tween their target over game time
// (every ease is linear); a tween starts on the frame after it is made and stops when its target is destroyed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutSine, OutBack }
    public enum LoopType { Restart, Incremental }
    public enum RotateMode { Fast, FastBeyond360 }
    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 from, to;
        internal bool begun;
        internal int startFrame, durationFrames, delayFrames, loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;

        /// <summary>Returns false once the tween is finished.</summary>
        internal bool Update()
        {
            if (!target) return false;
            int elapsed = Engine.frame - startFrame - delayFrames;
            if (elapsed < 0) return true;
            if (!begun)
            {
                begun = true;
                from = getter();
            }
            float t = durationFrames == 0 ? 1 : Math.Min(1f, (float)elapsed / durationFrames);
            setter(Vector3.Lerp(from, to, t));
            if (t < 1) return true;
            if (loops == -1 || --loops > 0)
            {
                var delta = to - from;
                if (loopType == LoopType.Incremental) { from = to; to = to + delta; }
                startFrame = Engine.frame;
                delayFrames = 0;
                return true;
            }
            onComplete?.Invoke();
            return false;
        }
    }
    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        internal static Tweener To(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            var t = new Tweener { target = target, getter = getter, setter = setter, to = endValue, startFrame = Engine.frame, durationFrames = Engine.Frames(duration) };
            tweens.Add(t);
            return t;
        }

        internal static void UpdateAll()
        {
            foreach (var t in tweens.ToList())
                if (t.startFrame < Engine.frame)
                {
                    bool alive = true;
                    Engine.Guard(() => alive = t.Update());
                    if (!alive) tweens.Remove(t);
                }
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Plays from the given value to where the target is now.</summary>
        public static T From<T>(this T t) where T : Tween
        {
            var end = t.getter();
            t.from = t.to;
            t.to = end;
            t.begun = true;
            t.setter(t.from);
            return t;
        }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delayFrames = Engine.Frames(delay); return t; }
        /// <summary>
        /// The ease is ignored here and every tween runs linearly, whereas DOTween shapes the
        /// motion by the chosen curve.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }
        /// <summary>
        /// The snapping flag is ignored here; DOTween rounds each position to whole values when it
        /// is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping)
        {
            return DOTween.To(target, () => target.position, v => target.position = v, endValue, duration);
        }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => new Vector3(target.localPosition.x, 0, 0),
                v => target.localPosition = new Vector3(v.x, target.localPosition.y, target.localPosition.z), new Vector3(endValue, 0, 0), duration);
        }
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return Rotate(target, () => target.rotation.eulerAngles, v => target.rotation = Quaternion.Euler(v.x, v.y, v.z), endValue, duration, mode);
        }
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return Rotate(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v.x, v.y, v.z), endValue, duration, mode);
        }
        /// <summary>FastBeyond360 turns by the whole given angle; Fast takes the short way to it.</summary>
        static Tweener Rotate(Transform target, Func<Vector3> euler, Action<Vector3> set, Vector3 endValue, float duration, RotateMode mode)
        {
            var t = DOTween.To(target, euler, set, endValue, duration);
            if (mode == RotateMode.FastBeyond360)
                t.getter = () => { var e = euler(); t.to = e + endValue; return e; };
            else
                t.getter = () => { var e = euler(); t.to = e + Short(endValue - e); return e; };
            return t;
        }
        static Vector3 Short(Vector3 d)
        {
            Func<float, float> wrap = a => ((a % 360) + 540) % 360 - 180;
            return new Vector3(wrap(d.x), wrap(d.y), wrap(d.z));
        }
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(target, () => new Vector3(target.color.a, 0, 0),
                v => target.color = new Color(target.color.r, target.color.g, target.color.b, v.x), new Vector3(endValue, 0, 0), duration);
        }
    }

    /// <summary>A move set in the inspector, played forwards to the offset and backwards to where it began.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValueV3;
        public float duration = 1;
        [SerializeField] bool hasOrigin;
        [SerializeField] Vector3 origin;

        void Play(bool forwards)
        {
            if (!hasOrigin) { hasOrigin = true; origin = transform.localPosition; }
            transform.DOLocalMove(forwards ? origin + endValueV3 : origin, duration);
        }
        public void DOPlayForward() { Play(true); }
        public void DOPlayBackwards() { Play(false); }
    }
}
