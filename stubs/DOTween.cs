// Small working replacement for DOTween (DG.Tweening, not to be had here): the tweens the game calls.
// Each takes its start value when made and runs linearly to its end over the engine's frames; shakes
// jitter around the start by the strength and end on it. A tween whose target is destroyed stops.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static void Run(UnityEngine.Object target, float duration, Action<float> apply) => Engine.StartRoutine(null, Steps(target, duration, apply));

        static IEnumerator Steps(UnityEngine.Object target, float duration, Action<float> apply)
        {
            for (float elapsed = 0; target != null; elapsed += Time.deltaTime)
            {
                apply(Math.Min(1, elapsed / duration));
                if (elapsed >= duration) yield break;
                yield return null;
            }
        }

        static float Lerp(float from, float to, float t) => from + (to - from) * t;
        static Vector3 Lerp(Vector3 from, Vector3 to, float t) => from + (to - from) * t;

        static Vector3 Jitter(float strength, float t)
        {
            float Next() => t < 1 ? (float)(UnityEngine.Random.source.NextDouble() * 2 - 1) * strength : 0;
            return new Vector3(Next(), Next(), Next());
        }

        public static void DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var start = target.localScale;
            Run(target, duration, t => target.localScale = Lerp(start, endValue, t));
        }

        public static void DOScale(this Transform target, float endValue, float duration) => target.DOScale(Vector3.one * endValue, duration);

        public static void DOScaleY(this Transform target, float endValue, float duration)
        {
            var start = target.localScale;
            Run(target, duration, t => target.localScale = new Vector3(start.x, Lerp(start.y, endValue, t), start.z));
        }

        public static void DOMoveY(this Transform target, float endValue, float duration)
        {
            float start = target.position.y;
            Run(target, duration, t => { var p = target.position; target.position = new Vector3(p.x, Lerp(start, endValue, t), p.z); });
        }

        public static void DOMoveZ(this Transform target, float endValue, float duration)
        {
            float start = target.position.z;
            Run(target, duration, t => { var p = target.position; target.position = new Vector3(p.x, p.y, Lerp(start, endValue, t)); });
        }

        public static void DOShakeRotation(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            var start = target.localRotation.eulerAngles;
            Run(target, duration, t => target.localRotation = Quaternion.Euler(start + Jitter(strength, t)));
        }

        public static void DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            var start = target.localScale;
            Run(target, duration, t => target.localScale = start + Jitter(strength, t));
        }

        /// <summary>Types the text out over the duration.</summary>
        public static void DOText(this Text target, string endValue, float duration) =>
            Run(target, duration, t => target.text = endValue.Substring(0, (int)(endValue.Length * t)));
    }
}
