using System;
using TMPro;
using UnityEngine;

namespace Raltero.Slots.ProgressiveJackpot {
    /// <summary>
    /// This class implements a scrolling movement for a text, given the target player or machine name and the double amount won.
    /// Basically, this text goes from the right to the left side of a container, over and over, to whatever quantity of times
    /// the designer wants up to stop at 0.
    /// </summary>
    public class JackpotAutoScroller : MonoBehaviour {
        /// <summary>
        /// How many times this scroller will scroll the text before it stops.
        /// If this is set to 1 it will go scroll the text once before reset.
        /// </summary>
        [Header("Scroll configuration")]
        [SerializeField, Range(1, 10)]
        private int _repetitions = 1;

        /// <summary>
        /// Speed of the scroller. It shouldn't be modified in runtime and its value is negative cause
        /// the text must move leftwards.
        /// </summary>
        [SerializeField, Range(-0.1f, -10000f)]
        private float _speed = -30f;

        /// <summary>
        /// UI text component that will be displayed the winner, winner's amount and scroll animation.
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI _target;

        /// <summary>
        /// This is where the scroller will stop and idle.
        /// </summary>
        [SerializeField]
        private RectTransform _winnerDisplayContainer;

        /// <summary>
        /// Animator trigger to inform the scrolling ended.
        /// </summary>
        [Header("Animator setting")]
        [SerializeField]
        private string _scrollFinishedTrigger = "Scroll Finished";

        /// <summary>
        /// Animator component attached to the parent container where the winner display with scroller is.
        /// The animator animates the parent container while this animator animates the scroller.
        /// </summary>
        [SerializeField]
        private Animator _jackpotAnimator;

        /// <summary>
        /// Format string where {0} is the winner and {1} is the amount. The one-argument SetWinner
        /// strips {1} before formatting.
        /// </summary>
        [SerializeField]
        private string _jackpotWonTextFormat = "{0} won {1}";

        private RectTransform _rect;

        private Vector2 _offsetVector;

        private bool _running;

        /// <summary>
        /// Distance from the centre at which the text is fully off-screen. It is half the text
        /// width plus 65% of the container width. For example, a text 400 wide in a container 600
        /// wide gives 200 + 390 = 590.
        /// </summary>
        private float xLimit {
            get {
                return (rectTransform.rect.width * 0.5f) + (_winnerDisplayContainer.rect.width * 0.65f);
            }
        }

        /// <summary>
        /// Starting at 0. It increments until it equals repetitions value.
        /// </summary>
        private int _numberOfRepeats;

        public event Action OnComplete;

        private RectTransform rectTransform {
            get {
                if (_rect == null) {
                    _rect = GetComponent<RectTransform>();
                }
                return _rect;
            }
        }

        /// <summary>
        /// Each time the object is enabled, the text starts again at the right edge.
        /// </summary>
        private void OnEnable() {
            ResetPosition();
        }

        private void Update() {
            if (!_running) {
                return;
            }

            // Because _speed is negative, x decreases each frame. _offsetVector is only set in
            // Reset, so until Reset runs it is zero and the text does not move.
            rectTransform.anchoredPosition += _offsetVector * Time.deltaTime;

            // Once the text has passed the left limit, one repetition is counted and the text
            // jumps back to the right.
            if (rectTransform.anchoredPosition.x < -xLimit) {
                _numberOfRepeats++;
                ResetPosition();

                // Reset clears _numberOfRepeats and stops the scroller before listeners are
                // notified, so OnComplete handlers may safely call StartDisplay again.
                if (_numberOfRepeats >= _repetitions) {
                    Reset();
                    _jackpotAnimator.SetTrigger(_scrollFinishedTrigger);
                    OnComplete?.Invoke();
                }
            }
        }

        /// <summary>
        /// This method moves the scroller texts to the starting position depending on the display container pivot.
        /// It allows to design the scroll start position and animations receiving different pivots.
        /// </summary>
        private void ResetPosition() {
            // The pivots and anchors are forced to the centre so that xLimit, which is measured
            // from the centre, lines up with the start and end positions.
            var pivot = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMin = rectTransform.anchorMax = rectTransform.pivot = pivot;
            _winnerDisplayContainer.pivot = pivot;

            rectTransform.anchoredPosition = Vector2.right * xLimit;
        }

        public void StartDisplay() {
            _running = true;
        }

        public void StopDisplay() {
            _running = false;
        }

        /// <summary>
        /// Only shows the winner, and the literal text around {1} stays in place. With "{0} won
        /// {1}" and "Ann" the result is "Ann won ".
        /// </summary>
        public void SetWinner(string text) {
            _target.SetText(string.Format(_jackpotWonTextFormat.Replace("{1}", string.Empty), text));
        }

        public void SetWinner(string text, string amount) {
            _target.SetText(string.Format(_jackpotWonTextFormat, text, amount));
        }

        /// <summary>
        /// Must be called before StartDisplay, because this is where the speed is applied to the
        /// offset vector.
        /// </summary>
        public void Reset() {
            _numberOfRepeats = 0;
            _offsetVector = new Vector2(_speed, 0);
            StopDisplay();
            ResetPosition();
            _jackpotAnimator.ResetTrigger(_scrollFinishedTrigger);
        }
    }
}
