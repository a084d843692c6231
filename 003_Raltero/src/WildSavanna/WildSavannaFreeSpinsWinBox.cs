/*
 * Shows a running free-spins win total that counts up to each amount it is sent. Amounts arriving
 * from the win box model are queued, and one coroutine at a time drains the queue, counting from
 * the last shown amount to each new one over a set time. Clearing stops the count, empties the
 * queue and blanks the text, so the next count starts from zero.
 */
using Raltero.Slots.Keypad;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WildSavanna
{
    public class WildSavannaFreeSpinsWinBox : BaseKeypadElement
    {
        [SerializeField] private float _winAmountProgressTime = 1;
        [SerializeField] private CoinFormat _coinFormat;
        [SerializeField] private TextFieldWrapper _textComponent;
        /// <summary>
        /// Amounts waiting to be counted up to; _currentWinAmount is where the next count starts.
        /// </summary>
        private Queue<long> _winList = new Queue<long>();
        private long _currentWinAmount = 0;
        private bool _updatingWinAmount = false;
        private Coroutine _lerpCoroutine;
        public override KeypadElementID ID => KeypadElementID.FREESPINS_WIN_BOX;
        [Zenject.Inject] private IWinBoxPM _winBoxPM;

        private void OnEnable()
        {
            _winBoxPM.OnShowWinAmount += OnShowWinAmount;
            _winBoxPM.OnClearWinAmount += OnClearWinAmount;
        }

        private void OnDisable()
        {
            _updatingWinAmount = false;
            _winBoxPM.OnShowWinAmount -= OnShowWinAmount;
            _winBoxPM.OnClearWinAmount -= OnClearWinAmount;
        }

        private void OnShowWinAmount(long winAmount)
        {
            _winList.Enqueue(winAmount);

            // Only one count runs at a time; a running count picks up amounts queued meanwhile.
            if (!_updatingWinAmount)
            {
                _updatingWinAmount = true;
                _lerpCoroutine = StartCoroutine(LerpWinAmount());
            }
        }

        private void OnClearWinAmount()
        {
            if (_updatingWinAmount && _lerpCoroutine != null)
            {
                StopCoroutine(_lerpCoroutine);
            }
            _updatingWinAmount = false;
            _currentWinAmount = 0L;
            _winList.Clear();
            _textComponent.text = string.Empty;
        }

        private IEnumerator LerpWinAmount()
        {
            var waitFrameEnd = new WaitForEndOfFrame();
            while (_winList.Count > 0)
            {
                var time = 0f;
                var t = 0f;
                var textUpdateFrameCounter = 0;
                var _newWinAmount = _winList.Dequeue();

                while (t < 1)
                {
                    time += Time.deltaTime;
                    if (time > _winAmountProgressTime)
                    {
                        time = _winAmountProgressTime;
                        // Forces a last text update once the time is used up, so the count always
                        // ends with t at 1 and shows the exact new amount.
                        textUpdateFrameCounter = 3;
                    }

                    // The text changes on every fourth frame: the counter climbs to 1, 2 and 3 on
                    // three frames, and the fourth frame updates the text and resets it. t only
                    // moves on update frames, so the loop ends only after an update.
                    if (textUpdateFrameCounter >= 3)
                    {
                        t = time / _winAmountProgressTime;
                        var amount = Lerp(_currentWinAmount, _newWinAmount, t);
                        _textComponent.text = amount.FormatCoins(_coinFormat);
                        textUpdateFrameCounter = 0;
                    }
					else
					{
						textUpdateFrameCounter++;
					}

                    yield return waitFrameEnd;
                }

                _currentWinAmount = _newWinAmount;
            }

            _updatingWinAmount = false;
        }

        /// <summary>
        /// The cast truncates toward zero; for example, 0 to 1000 at t of 0.5 gives 500.
        /// </summary>
        private long Lerp(long v0, long v1, float t)
        {
            return (long)(v0 + (t * (v1 - v0)));
        }
    }
}
