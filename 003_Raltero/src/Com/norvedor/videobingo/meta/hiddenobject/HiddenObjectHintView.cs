/*
 * Shows and hides the hint button, its cooldown label and the two missed-click messages for
 * HiddenObjectHintMediator. InitView hides the cooldown and both messages. Cleanup destroys each
 * referenced object before the base cleanup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class HiddenObjectHintView : VBSceneView
    {
        #region Public variables

        public Button hintButton;

        public GameObject hintCooldown;
        public Text hintCooldownValueText;

        public GameObject missedClickHint1;
        public GameObject missedClickHint2;

        public GameObject hintOverlay;
        public GameObject hintHighlight;

        #endregion

        /// <summary>
        /// Guards the missed-click messages so a second show request is ignored until a hide
        /// request clears the flag.
        /// </summary>
        private bool _isShowingHint;

        #region VBSceneView overrides
        public override bool InitView()
        {
            base.InitView();
            hintCooldown.SetActive(false);
            missedClickHint1.SetActive(false);
            missedClickHint2.SetActive(false);
            return true;
        }

        public override void Cleanup()
        {
            Destroy(hintButton);
            Destroy(hintCooldown);
            Destroy(hintCooldownValueText);
            Destroy(missedClickHint1);
            Destroy(missedClickHint2);
            Destroy(hintOverlay);
            Destroy(hintHighlight);
            base.Cleanup();
        }
        #endregion VBSceneView overrides

        /// <summary>
        /// Minutes are whole TotalMinutes and seconds are zero-padded. 90 seconds gives "in 1:30",
        /// 605 gives "in 10:05", and 59.9 gives "in 0:59" because Seconds drops the fraction.
        /// </summary>
        public void SetHintCooldownLabel(float hintCooldownValue)
        {
            TimeSpan time = TimeSpan.FromSeconds(hintCooldownValue);
            hintCooldownValueText.text = string.Format("in {0}:{1:00}", (int)time.TotalMinutes, time.Seconds);
        }

        /// <summary>
        /// The button and the cooldown display never show together: true shows the button, false
        /// shows the cooldown.
        /// </summary>
        public void ShowHintButton(bool toggle)
        {
            hintCooldown.SetActive(!toggle);
            hintButton.gameObject.SetActive(toggle);
        }

        /// <summary>
        /// While the highlight is on, the hint button is not interactable, so a second hint cannot
        /// start during the highlight.
        /// </summary>
        public void ToggleHint(bool toggle)
        {
            hintButton.interactable = !toggle;
            hintOverlay.SetActive(toggle);
            hintHighlight.SetActive(toggle);
        }

        public void ToggleMissedClickHint(bool toggle, bool isHintAvailable)
        {
            if (toggle)
            {
                if (_isShowingHint)
                {
                    return;
                }
                _isShowingHint = true;
                missedClickHint1.SetActive(isHintAvailable);
                missedClickHint2.SetActive(!isHintAvailable);
            }
            else
            {
                missedClickHint1.SetActive(false);
                missedClickHint2.SetActive(false);
                _isShowingHint = false;
            }
        }

        public void ToggleHintButtonInteractable(bool toggle)
        {
            hintButton.interactable = toggle;
        }
    }
}
