// Stand-in for DOTween: an Image's fill moves in a straight line to its end value over the duration,
// frame by frame in game time, and goes on when the image is hidden until DOKill stops it.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal TweenCallback onComplete;
        internal Component target;

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class DOTweenModuleUI
    {
        internal static readonly List<Tween> Running = new List<Tween>();

        public static Tween DOFillAmount(this Image target, float endValue, float duration)
        {
            Tween tween = new Tween { target = target };
            Running.Add(tween);
            Engine.Run(Fill(target, endValue, duration, tween));
            return tween;
        }

        static IEnumerator Fill(Image target, float endValue, float duration, Tween tween)
        {
            float startValue = target.fillAmount;
            for (float elapsed = 0f; elapsed < duration;)
            {
                yield return null;
                if (!Running.Contains(tween))
                    yield break;
                elapsed += Time.deltaTime;
                target.fillAmount = startValue + (endValue - startValue) * System.Math.Min(elapsed / duration, 1f);
            }
            Running.Remove(tween);
            tween.onComplete?.Invoke();
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Stops the target's tweens where they are, without their OnComplete; returns how many.
        /// </summary>
        public static int DOKill(this Component target) => DOTweenModuleUI.Running.RemoveAll(tween => tween.target == target);
    }
}
