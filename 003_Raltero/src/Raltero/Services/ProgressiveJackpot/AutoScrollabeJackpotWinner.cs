/*
 * While running, Update slides the label _speed units per second and counts a pass each time it
 * travels past its own width plus the container's; after _repetitions passes it stops, rewinds and
 * fires the animator trigger.
 */
using TMPro;
using UnityEngine;

namespace Raltero.Services.ProgressiveJackpot {
    /// <summary>
    /// This class auto-scrolls the global jackpot winner information
    /// </summary>
    public class AutoScrollabeJackpotWinner : MonoBehaviour {
        [Header("Scroll configuration")]
        [SerializeField] TextMeshProUGUI _target;
        [SerializeField]
        [Range(1, 10)]
        int _repetitions;
        [SerializeField] float _speed;
        [SerializeField] RectTransform _winnerDisplayContainer;

        [Header("Animator setting")]
        [SerializeField] Animator _jackpotAnimator;
        [SerializeField] string _scrollFinishedTrigger;

        RectTransform _rect;
        Vector2 _offsetVector;
        bool _running;
        int _numberOfRepeats;

        void Start() {
            Init();
        }

        /// <summary>
        /// Guarded by _rect, so Reset can run before Start; _speed is read only here, so later
        /// changes to it have no effect.
        /// </summary>
        void Init() {
            if (_rect != null)
                return;

            _rect = GetComponent<RectTransform>();
            _offsetVector = new Vector2(_speed, 0f);
        }

        void Update() {
            if (!_running) {
                return;
            }

            _rect.anchoredPosition += _offsetVector * Time.deltaTime;

            // Abs lets either scroll direction work; a 300-wide label in a 500-wide container at
            // speed -200 completes a pass just after 4 seconds, once it is past 800.
            if (Mathf.Abs(_rect.anchoredPosition.x) > _rect.rect.width + _winnerDisplayContainer.rect.width) {
                _numberOfRepeats++;

                _rect.anchoredPosition = Vector2.zero;

                if (_numberOfRepeats >= _repetitions) {
                    // Reset clears the trigger, so SetTrigger must come after it; in the other
                    // order the trigger would be wiped at once.
                    Reset();
                    _jackpotAnimator.SetTrigger(_scrollFinishedTrigger);
                }
            }
        }

        public void StartDisplay() {
            _running = true;
        }

        public void Stop() {
            _running = false;
        }

        public void SetWinner(string text) {
            _target.SetText($"Winner! Congratulations, {text}!");
        }

        public void Reset() {
            Init();
            _numberOfRepeats = 0;
            _running = false;
            _rect.anchoredPosition = Vector2.zero;
            _jackpotAnimator.ResetTrigger(_scrollFinishedTrigger);
        }
    }
}
