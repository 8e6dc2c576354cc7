// Stand-in for the DOTween library (namespace DG.Tweening): real tweens of the shortcuts the scripts
// call, sequences with callbacks and intervals, loops, timeScale, three eases and OnKill, driven
// each frame by a hidden MonoBehaviour as the library's own are.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Unset, Linear, OutQuad, OutBack }
    public enum LoopType { Restart }
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        public float timeScale = 1;
        internal float elapsed;
        internal int loops = 1, loopsDone;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onKill;
        internal bool alive = true, nested, updated;

        internal abstract float Duration { get; }
        /// <summary>Puts the tween where it stands at the given time of one loop.</summary>
        internal abstract void Goto(float time);
        /// <summary>Back to the start of a loop.</summary>
        internal abstract void Rewind();
        internal virtual bool TargetGone { get { return false; } }

        internal void Kill()
        {
            if (!alive) return;
            alive = false;
            onKill?.Invoke();
        }

        internal void Update(float dt)
        {
            if (!alive) return;
            if (TargetGone) { Kill(); return; }
            if (dt * timeScale == 0 && updated) return;
            updated = true;
            elapsed += dt * timeScale;
            float d = Duration;
            while (d > 0 && elapsed >= d && (loops < 0 || loopsDone < loops - 1))
            {
                Goto(d);
                loopsDone++;
                elapsed -= d;
                Rewind();
            }
            Goto(Math.Min(elapsed, d));
            if (elapsed >= d && alive)
            {
                alive = false;
                onKill?.Invoke();
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    float u = t - 1;
                    return u * u * ((s + 1) * u + s) + 1;
                default: return t * (2 - t);
            }
        }
    }

    /// <summary>A tween of one value between the start it reads when it begins and its end.</summary>
    public class Tweener : Tween
    {
        readonly float duration;
        readonly Func<object> getter;
        readonly Action<object, float> apply;
        readonly UnityEngine.Object target;
        object start;
        bool begun;

        internal Tweener(UnityEngine.Object target, float duration, Func<object> getter, Action<object, float> apply)
        {
            this.target = target; this.duration = duration; this.getter = getter; this.apply = apply;
            DOTween.Add(this);
        }
        internal override float Duration { get { return duration; } }
        internal override bool TargetGone { get { return target == null; } }
        internal override void Goto(float time)
        {
            if (target == null) return;
            if (!begun) { begun = true; start = getter(); }
            float t = duration <= 0 ? 1 : Mathf.Clamp01(time / duration);
            apply(start, t >= 1 ? 1 : Evaluate(ease, t));
        }
        internal override void Rewind() { if (begun && target != null) apply(start, 0); }
    }

    /// <summary>Tweens, intervals and callbacks one after another on a timeline.</summary>
    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; public bool fired; }
        readonly List<Item> items = new List<Item>();
        float length;

        internal Sequence() { DOTween.Add(this); }
        internal override float Duration { get { return length; } }

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            t.nested = true;
            items.Add(new Item { at = length, tween = t });
            length += t.Duration;
            return this;
        }
        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { at = length, callback = callback });
            return this;
        }
        public Sequence AppendInterval(float interval)
        {
            length += interval;
            return this;
        }
        internal override void Goto(float time)
        {
            foreach (Item item in items.ToArray())
            {
                if (!alive || time < item.at) break;
                if (item.fired) continue;
                if (item.tween == null) { item.fired = true; item.callback(); continue; }
                item.tween.Goto(Math.Min(time - item.at, item.tween.Duration));
                item.fired = time >= item.at + item.tween.Duration;
            }
        }
        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                items[i].fired = false;
                items[i].tween?.Rewind();
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Runner runner;

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            tweens.Add(t);
        }
        internal static void Remove(Tween t) { tweens.Remove(t); }

        sealed class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween t in tweens.ToArray()) t.Update(Time.deltaTime);
                tweens.RemoveAll(t => !t.alive);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease == Ease.Unset ? Ease.OutQuad : ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(object a, Vector3 b, float t) { return Vector3.LerpUnclamped((Vector3)a, b, t); }
        static float Lerp(object a, float b, float t) { return (float)a + (b - (float)a) * t; }

        /// <summary>Turns each angle the short way round, landing on the end angles given.</summary>
        static Vector3 Turn(Vector3 from, Vector3 to, float t)
        {
            if (t >= 1) return to;
            return from + new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z)) * t;
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, () => target.localEulerAngles, (s, t) => target.localRotation = Quaternion.Euler(Turn((Vector3)s, endValue, t)));
        }
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, () => target.eulerAngles, (s, t) => target.rotation = Quaternion.Euler(Turn((Vector3)s, endValue, t)));
        }
        /// <summary>
        /// The snapping argument is ignored by this and the other move shortcuts in this stub; in
        /// DOTween, true snaps the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () => target.localPosition, (s, t) => target.localPosition = Lerp(s, endValue, t));
        }
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () => target.localPosition.x, (s, t) =>
            {
                Vector3 p = target.localPosition; p.x = Lerp(s, endValue, t); target.localPosition = p;
            });
        }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () => target.localPosition.y, (s, t) =>
            {
                Vector3 p = target.localPosition; p.y = Lerp(s, endValue, t); target.localPosition = p;
            });
        }
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () => target.position, (s, t) => target.position = Lerp(s, endValue, t));
        }
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 end = new Vector3(endValue, endValue, endValue);
            return new Tweener(target, duration, () => target.localScale, (s, t) => target.localScale = Lerp(s, end, t));
        }
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => target.color.a, (s, t) =>
            {
                Color c = target.color; c.a = Lerp(s, endValue, t); target.color = c;
            });
        }
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () => target.color, (s, t) => target.color = Color.Lerp((Color)s, endValue, t));
        }
    }
}
