// Replacement for DOTween: real tweens, advanced by the engine stand-in's frames with the scaled
// frame time, for the calls that the game's scripts make. A tween takes its start value on its
// first update, eases (Linear, else OutQuad) and ends exactly on its end value.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only Linear and OutQuad exist in this stub; DOTween offers many more eases.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad
    }

    public class Tweener
    {
        internal static readonly List<Tweener> running = new List<Tweener>();
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        float elapsed;
        bool paused;
        Ease ease = Ease.OutQuad;

        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
            running.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public void Pause()
        {
            paused = true;
        }

        public void Play()
        {
            paused = false;
        }

        public void Kill()
        {
            running.Remove(this);
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tweener tween in running.ToArray())
            {
                if (tween.paused || !running.Contains(tween))
                {
                    continue;
                }
                if (tween.apply == null)
                {
                    tween.apply = tween.begin();
                }
                tween.elapsed += deltaTime;
                float done = tween.duration > 0 ? Math.Min(tween.elapsed / tween.duration, 1) : 1;
                tween.apply(done >= 1 || tween.ease == Ease.Linear ? done : done * (2 - done));
                if (done >= 1)
                {
                    running.Remove(tween);
                }
            }
        }

        internal static float Lerp(float from, float to, float done)
        {
            return done >= 1 ? to : from + (to - from) * done;
        }
    }

    public static class DOTween
    {
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return new Tweener(duration, () =>
            {
                float from = getter();
                return done => setter(Tweener.Lerp(from, endValue, done));
            });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(() => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(() => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return To(() => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration);
        }

        // Moves by a random offset that shrinks from strength to nothing, and ends where it began.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato = 10, float randomness = 90)
        {
            // vibrato and randomness are ignored in this stub; in DOTween, vibrato sets how often
            // the target shakes and randomness how far each shake's direction may vary.
            return new Tweener(duration, () =>
            {
                Vector3 from = target.position;
                return done => target.position = done >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0) * (strength * (1 - done));
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return new Tweener(duration, () =>
            {
                Color from = target.color;
                return done => target.color = new Color(Tweener.Lerp(from.r, endValue.r, done), Tweener.Lerp(from.g, endValue.g, done), Tweener.Lerp(from.b, endValue.b, done), Tweener.Lerp(from.a, endValue.a, done));
            });
        }

        static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return new Tweener(duration, () =>
            {
                Vector3 from = getter();
                return done => setter(new Vector3(Tweener.Lerp(from.x, endValue.x, done), Tweener.Lerp(from.y, endValue.y, done), Tweener.Lerp(from.z, endValue.z, done)));
            });
        }
    }
}
