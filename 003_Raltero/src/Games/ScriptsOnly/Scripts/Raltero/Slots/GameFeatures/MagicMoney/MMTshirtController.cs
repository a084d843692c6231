/*
 * Drives one shirt in the cherry picker: it sets the revealed text, fires animator triggers, and
 * responds to animation events. SetEnableText marks the shirt as the chosen one. When the chosen
 * shirt's flip-complete event fires, TurnOfCherryPicker runs two seconds later and calls the
 * stored callback once. Unchosen shirts drop the callback and receive TriggerStop after two
 * seconds.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class MMTshirtController:MonoBehaviour
    {
        public TextMeshProUGUI disableText;
        public TextMeshProUGUI EnableText;
        public Animator buttonAnimator;
        public GameObject DisableTextObject;
        public GameObject  EnaleTextObject;
        public GameObject CherryPickerObject;
        private bool isSelected;
        private System.Action _onComplete;
        
        public void SetEnableText(string value)
        {
            EnableText.text = value;
            isSelected = true;
        }
        
        public void SetDisabelText(string value)
        {
            disableText.text = value;
        }

        public void SetTriggerForButton(string trigger, System.Action onCompelete)
        {
            buttonAnimator.SetTrigger(trigger);
            _onComplete = onCompelete;
        }

        public void FlipAnimationStartEvent()
        {
        }
        
        private void EnableCherryPicker(bool value)
        {
            if (CherryPickerObject != null)
            {
                CherryPickerObject.SetActive(value);
            }
        }

        public void FlipAnimationCompleteEvent()
        {
            // The flag is cleared after each flip, so a shirt is unselected again until the next
            // SetEnableText.
            if (isSelected) 
            {
                // Called by name through Invoke after a two-second delay.
                Invoke("TurnOfCherryPicker", 2);
            }
            else
            {
                _onComplete = null;
                Invoke("ResetTshirt", 2);
            }

            isSelected = false;
        }
        
        public void ResetTshirt()
        {
            buttonAnimator.SetTrigger("TriggerStop");
        }

        public void TurnOfCherryPicker()
        {
            if (_onComplete != null)
            {
                // Cleared before invoking, so a repeated call does not run the callback twice.
                Action onComplete = _onComplete;
                _onComplete = null;
                onComplete();
            }
            EnableCherryPicker(false);
        }
        
    }
}
