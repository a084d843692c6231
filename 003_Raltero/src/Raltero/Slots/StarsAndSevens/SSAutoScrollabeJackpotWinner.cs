/*
 * Scrolls a jackpot winner line horizontally across a container, right to left with the default
 * negative speed, for a set number of passes. Each pass starts just beyond the container's right
 * edge and ends once the text is fully past the left edge; after the last pass it stops, fires the
 * animator's scroll-finished trigger and raises OnComplete. Scrolling begins as soon as the object
 * is enabled, because _running starts true.
 */
using System;
using TMPro;
using UnityEngine;

namespace Raltero.Slots.StarsAndSevens
{
    
    public class SSAutoScrollabeJackpotWinner : MonoBehaviour
    {
        [SerializeField]
        [Range(1, 10)]
        private int _repetitions = 1;
        [Header("Scroll configuration")]
        [SerializeField]
        private TextMeshProUGUI _target;
        [SerializeField]
        private float _speed = -100;
        [SerializeField]
        private RectTransform _winnerDisplayContainer;
        [Header("Animator setting")]
        [SerializeField]
        private Animator _jackpotAnimator;
        [SerializeField]
        private string _scrollFinishedTrigger = "Scroll Finished";
        [SerializeField]
        private string _jackpotWonTextFormat = "{0} won {1}";

        public event Action OnComplete;

        private RectTransform _rect;
        /// <summary>
        /// Per-second movement, built once from _speed in Init, so later changes to _speed have no
        /// effect.
        /// </summary>
        private Vector2 _offsetVector;
        private bool _running = true;
        private int _numberOfRepeats;

        private void OnEnable()
        {
            Init();
        }

        /// <summary>
        /// Initiates once
        /// </summary>
        private void Init()
        {
            // _rect doubles as the initialised marker, so re-enabling the object does not reset
            // position or count.
            if (_rect != null)
                return;

            _rect = GetComponent<RectTransform>();
            _offsetVector = new Vector2(_speed, 0);
            _numberOfRepeats = 0;
            ResetPosition();
        }

        /// <summary>
        /// Moves towards destination until condition gets fulfilled
        /// </summary>
        private void Update()
        {
            if(!_running)
                return;

            _rect.anchoredPosition += _offsetVector * Time.deltaTime;
            // The off-screen distance is half the text width plus half the container width: text
            // 400 and container 600 give 500, so at speed -100 a pass takes 10 s from x = 500 to
            // past x = -500.
            if (Mathf.Abs(_rect.anchoredPosition.x) > _rect.rect.width * 0.5f + _winnerDisplayContainer.rect.width * 0.5f)
            {
                _numberOfRepeats++;
                ResetPosition();
                // The repeat count is cleared by Reset, since Init does not clear it again
                // once _rect is already set.
                if (_numberOfRepeats >= _repetitions)
                {
                    // Reset runs before SetTrigger because Reset clears this same trigger.
                    Reset();
                    _jackpotAnimator.SetTrigger( _scrollFinishedTrigger );
                    OnComplete?.Invoke();
                }
            }
        }

        /// <summary>
        /// Resets object to origin (where it started)
        /// </summary>
        private void ResetPosition()
        {
            var pivot = new Vector2(0.5f, 0.5f);
            // Centred anchors and pivots make anchoredPosition measure from the container's
            // middle, which the distance check relies on.
            _rect.anchorMin = _rect.anchorMax = _rect.pivot = pivot;
            _winnerDisplayContainer.pivot = pivot;
            _rect.anchoredPosition = Vector2.right * (_rect.rect.width * 0.5f + _winnerDisplayContainer.rect.width * 0.5f);
        }

        public void StartDisplay()
        {
            _running = true;
        }

        public void StopDisplay()
        {
            _running = false;
        }

        public void SetWinner(string text, string amount)
        {
            _target.SetText(string.Format(_jackpotWonTextFormat,text, amount));
        }

        public void Reset()
        {
            StopDisplay();
            Init();
            _numberOfRepeats = 0;
            _jackpotAnimator.ResetTrigger( _scrollFinishedTrigger );
        }
    }
}
