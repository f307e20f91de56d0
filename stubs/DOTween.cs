// Stand-in for DOTween: an Image's fill moves in a straight line to its end value over the duration,
// frame by frame in game time, and goes on when the image is hidden.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal TweenCallback onComplete;

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tween DOFillAmount(this Image target, float endValue, float duration)
        {
            Tween tween = new Tween();
            Engine.Run(Fill(target, endValue, duration, tween));
            return tween;
        }

        static IEnumerator Fill(Image target, float endValue, float duration, Tween tween)
        {
            float startValue = target.fillAmount;
            for (float elapsed = 0f; elapsed < duration;)
            {
                yield return null;
                elapsed += Time.deltaTime;
                target.fillAmount = startValue + (endValue - startValue) * System.Math.Min(elapsed / duration, 1f);
            }
            tween.onComplete?.Invoke();
        }
    }
}
