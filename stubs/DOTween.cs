// Stand-in for DOTween: Text.DOText, a tween that types its end value into the Text linearly.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public class Tweener : MonoBehaviour
    {
        internal Text target;
        internal string endValue;
        internal float duration, elapsed;

        /// <summary>
        /// SetEase ignores its argument here, so typing always advances linearly, whereas DOTween
        /// applies the chosen ease.
        /// </summary>
        public Tweener SetEase(Ease ease) => this;

        void Update()
        {
            elapsed += Time.deltaTime;
            bool done = elapsed >= duration;
            target.text = done ? endValue : endValue.Substring(0, (int)(endValue.Length * elapsed / duration));
            if (done) gameObject.components.Remove(this);
        }
    }

    public static class TextTweens
    {
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            var tween = target.gameObject.AddComponent<Tweener>();
            tween.target = target;
            tween.endValue = endValue;
            tween.duration = duration;
            return tween;
        }
    }
}
