/*
 * Shows one of four visual states for a UI button by activating one state GameObject and hiding
 * the rest. The up, down and highlight states are applied only while the button is interactable,
 * and the disabled state only while it is not. A call that does not match the button's current
 * interactability leaves the previous visual in place. SetDisabledState changes interactability
 * and then picks disabled or up to match.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Slots.Keypad.NineSliceKeypad
{
    public class ButtonSwitch : MonoBehaviour
    {
        public Button button;
        public GameObject buttonUp;
        public GameObject buttonDown;
        public GameObject buttonHighlight;
        public GameObject buttonDisabled;

        public void ShowUp()
        {
            // A non-interactable button ignores this call, so the disabled visual is not replaced.
            if (button.IsInteractable())
            {
                DisableAll();
                if (buttonUp != null)
                {
                    buttonUp.gameObject.SetActive(true);
                }
            }
        }

        public void ShowDown()
        {
            if (button.IsInteractable())
            {
                DisableAll();
                if (buttonDown != null)
                {
                    buttonDown.gameObject.SetActive(true);
                }
            }
        }
        
        public void ShowHighlight()
        {
            if (button.IsInteractable())
            {
                DisableAll();
                if (buttonHighlight != null)
                {
                    buttonHighlight.gameObject.SetActive(true);
                }
            }
        }

        public void ShowDisabled()
        {
            // The disabled visual is shown only if the button is already non-interactable; set
            // interactability first, as SetDisabledState does.
            if (!button.IsInteractable())
            {
                DisableAll();
                if (buttonDisabled != null)
                {
                    buttonDisabled.gameObject.SetActive(true);
                }
            }
        }

        public void SetDisabledState(bool disabled)
        {            
            button.interactable = !disabled;
            UpdateView();
        }

        /// <summary>
        /// Hides every assigned state object; unassigned ones are skipped, so a state may be left
        /// without any visual.
        /// </summary>
        private void DisableAll()
        {
            if (buttonUp != null)
            {
                buttonUp.gameObject.SetActive(false);
            }

            if (buttonDown != null)
            {
                buttonDown.gameObject.SetActive(false);
            }

            if (buttonDisabled != null)
            {
                buttonDisabled.gameObject.SetActive(false);
            }

            if (buttonHighlight != null)
            {
                buttonHighlight.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Runs after interactability changes, so exactly one of the disabled or up checks passes.
        /// </summary>
        private void UpdateView()
        {
            if (!button.IsInteractable())
            {
                ShowDisabled();
            }
            else
            {
                ShowUp();
            }
        }
    }
}
