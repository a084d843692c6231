/*
 * Slides a pair of bar graphics on or off screen. The left bars move between an off-screen and an
 * on-screen anchored position, and the right bars mirror them at the negated positions. Show
 * starts a coroutine only when the requested state differs from the current one. If an animation
 * is still running, it is stopped first and its pending callback is fired, so no caller is left
 * waiting. The on-screen target depends on the aspect ratio, which is read once in Awake.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Dond.Views
{
    /// <summary>
    /// Mini game bar animator.
    /// </summary>
    public class MiniGameBarAnimator : MonoBehaviour
    {
        [SerializeField] private AnimationCurve _moveCurve;
        [SerializeField] private float _duration;
        [SerializeField] private Vector2 _onScreenPos;
        [SerializeField] private Vector2 _onWideScreenPos;
        [SerializeField] private Vector2 _offScreenPos;
        [SerializeField] private RectTransform _leftBars;
        [SerializeField] private RectTransform _rightBars;

        private float _aspectRatio;
        private bool _show;
        private Action _onComplete;
        private IEnumerator _showRoutine;

        private void Awake()
        {
            // The ratio is read once, so a later change in resolution does not change the target:
            // 1920x1080 gives about 1.78 and uses _onScreenPos, while 2400x1080 gives about 2.22
            // and uses _onWideScreenPos.
            _aspectRatio = (float)Screen.width / Screen.height;
        }

        /// <summary>
        /// Show the specified show and onComplete.
        /// </summary>
        /// <param name="show">If set to <c>true</c> show.</param>
        /// <param name="onComplete">On complete.</param>
        public void Show(bool show, Action onComplete)
        {
            // _show starts false, so a first call of Show(false, ...) runs the callback at once
            // without moving anything.
            if (_show != show)
            {
                if (_showRoutine != null) StopCoroutine(_showRoutine);
                // The interrupted animation's callback is fired here before it is replaced, so its
                // caller still gets notified even though that motion never finished.
                if (_onComplete != null) _onComplete();
                StartCoroutine(_showRoutine = ShowRoutine(_show = show, _onComplete = onComplete));
            } else if (onComplete != null) onComplete();
        }

        private IEnumerator ShowRoutine(bool show, Action onComplete)
        {
            var timer = 0f;
            var from = _offScreenPos;
            // The wide position applies at a ratio of 2 or more.
            var to = _aspectRatio >= 2 ? _onWideScreenPos : _onScreenPos;

            // A _duration of zero or less skips the loop, so the bars are not moved and the
            // callback runs immediately.
            while (timer < _duration)
            {
                // Clamping makes the last frame land exactly on _duration: with a duration of 0.5
                // and frames of 0.2, the timer goes 0.2, 0.4, 0.5, so a show ends at curve time 1
                // and a hide at curve time 0.
                timer = Mathf.Min(timer + Time.deltaTime, _duration);

                // Hiding runs the same curve backwards from 1 to 0, so the bars retrace the show
                // motion toward the off-screen position.
                var position = _moveCurve.Evaluate(show ? timer / _duration : 1f - (timer / _duration));
                _leftBars.anchoredPosition = Vector2.LerpUnclamped(from, to, position);
                // LerpUnclamped lets curve values outside 0 to 1 overshoot, and the negated
                // endpoints keep the right bars mirrored against the left ones.
                _rightBars.anchoredPosition = Vector2.LerpUnclamped(-from, -to, position);

                yield return null;
            }

            if (onComplete != null) onComplete();
            // Clearing these after the callback means a later Show will neither stop a finished
            // routine nor fire this callback a second time.
            _onComplete = null;
            _showRoutine = null;
        }
    }
}
