/*
 * Base class for keypad buttons that pairs a Unity Button with optional enabled and disabled text
 * objects, and can fake taps. Enable and Disable both show the element, switch which text object
 * is visible and set the button's interactable flag. Hide calls the base and turns both text
 * objects off. StartTapSimulation stores a delay range and starts a countdown that Update lowers
 * each frame. When the countdown runs out, Update fires the button's click handlers if the button
 * is interactable, then draws a new random delay.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Slots.Keypad.BaseGame
{
    public abstract class BaseButtonElement : BaseKeypadElement
    {
        #region FIELDS

        [SerializeField] protected Button _button = null;

        [SerializeField] private GameObject enabledText = null;

        [SerializeField] private GameObject disabledText = null;

        /// <summary>
        /// Gates Update. Only StartTapSimulation sets it and only StopTapSimulation clears it, and
        /// stopping leaves the stored delay range as it was.
        /// </summary>
        private bool tapSimulationActive = false;

        public float minTapDelaySeconds;
        public float maxTapDelaySeconds = 1f;
        /// <summary>
        /// Seconds left until the next simulated tap. It is refilled from the min/max range after
        /// each expiry.
        /// </summary>
        private float secToNextTapTap = 0f;
        #endregion

        #region IMPLEMENTED METHODS

        public override void Hide()
        {
            base.Hide();

            if (disabledText != null)
            {
                disabledText.SetActive(false);
            }

            if (enabledText != null)
            {
                enabledText.SetActive(false);
            }
        }

        public override void Enable()
        {
            Show();
            SetTextState(true);

            _button.interactable = true;
        }

        public override void Disable()
        {
            Show();
            SetTextState(false);

            _button.interactable = false;
        }

        public void StartTapSimulation(float minTapDelaySeconds, float maxTapDelaySeconds)
        {
            this.minTapDelaySeconds = minTapDelaySeconds;
            this.maxTapDelaySeconds = maxTapDelaySeconds;
            // The first tap waits a random delay inside the range rather than firing at once. For
            // example, a range of 0.5 to 1 puts the first tap 0.5 to 1 seconds later.
            this.secToNextTapTap = Random.RandomRange(minTapDelaySeconds, maxTapDelaySeconds);
            tapSimulationActive = true;
        }

        public void StopTapSimulation()
        {
            tapSimulationActive = false;
        }

        public override void Update()
        {
            if (!tapSimulationActive)
            {
                return;
            }

            secToNextTapTap -= Time.deltaTime;
            if (secToNextTapTap <= 0f)
            {
                // A tap that comes due while the button is not interactable is skipped. The
                // countdown is still refilled, so the next try waits a full new delay.
                if (_button.interactable)
                {
                    _button.onClick.Invoke();
                }

                this.secToNextTapTap = Random.RandomRange(minTapDelaySeconds, maxTapDelaySeconds);
            }
        }

        #endregion

        #region PROTECTED METHODS

        /// <summary>
        /// Shows one of the two text objects: true shows enabledText and hides disabledText, false
        /// does the reverse. An unassigned object is skipped.
        /// </summary>
        protected void SetTextState(bool active)
        {
            if (disabledText != null)
            {
                disabledText.SetActive(!active);
            }

            if (enabledText != null)
            {
                enabledText.SetActive(active);
            }
        }

        #endregion
    }
}
