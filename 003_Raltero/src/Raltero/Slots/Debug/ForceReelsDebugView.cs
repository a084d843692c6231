/*
 * Builds the force-reel debug panel after injection and sends each button's click to the matching
 * forcing call. Buttons are added in this order: RANDOM, which stops forcing; an optional custom
 * panel for typed reel stops; one button per spin request; one per local spin. selectedButton
 * tracks the one highlighted preset button, while the custom panel keeps its own flag, so
 * selection code has to clear both.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Raltero.Slots.Services.SpinService.Data;

namespace Raltero.Slots.Debug {
    public class ForceReelsDebugView : MonoBehaviour {
        public ForceReelButtonView buttonPrefab;
        public ForceCustomReelButtonView customButtonPrefab;
        public Transform buttonsContainer;

        IForceReelPM pm;
        ForceReelButtonView selectedButton;
        ForceCustomReelButtonView customPanel;

        [Inject]
        public void Init(IForceReelPM pm) {
            this.pm = pm;
            DebugSpinRequestVO[] spinRequestVOs = pm.GetSpinRequestVOs();
            DebugLocalSpinVO[] debugLocalSpinVOs = pm.GetDebugLocalSpinVOs();
            selectedButton = Instantiate<ForceReelButtonView>(buttonPrefab);
            // Passing false keeps the prefab's local position, rotation and scale instead of
            // preserving its world placement.
            selectedButton.transform.SetParent(buttonsContainer, false);
            selectedButton.label = "RANDOM";
            selectedButton.Selected = true;
            selectedButton.Clicked += OnStopButtonClicked;

            if (customButtonPrefab != null) {
                customPanel = Instantiate<ForceCustomReelButtonView>(customButtonPrefab);
                customPanel.transform.SetParent(buttonsContainer, false);
                customPanel.Clicked += OnCustomButtonClicked;
            }

            foreach (var spinRequestVO in spinRequestVOs) {
                var button = Instantiate<ForceReelButtonView>(buttonPrefab);
                button.transform.SetParent(buttonsContainer, false);
                button.label = spinRequestVO.label;
                button.value = spinRequestVO.reelValue;
                button.extraArgs = spinRequestVO.extraArgs;
                button.Clicked += OnButtonClicked;
            }

            foreach (var debugLocalSpinVO in debugLocalSpinVOs) {
                var button = Instantiate<ForceReelButtonView>(buttonPrefab);
                button.transform.SetParent(buttonsContainer, false);
                button.label = debugLocalSpinVO.label;
                button.value = debugLocalSpinVO.spinData;
                // Local spin buttons leave extraArgs at the empty default and carry the spin data
                // in value.
                button.Clicked += OnLocalDebugSpinClicked;
            }
        }

        public void SetCustomReelStops(string reelStops) {
            customPanel.SetReelStops(reelStops);
        }

        /// <summary>
        /// The custom panel is not a ForceReelButtonView, so selectedButton still points at the old
        /// preset button. That button is only deselected here, and the next selectButton call
        /// clears the panel.
        /// </summary>
        void OnCustomButtonClicked(ForceCustomReelButtonView button, string reelValue, string extraArgs) {
            selectedButton.Selected = false;
            button.Selected = true;
            pm.ForceReel(reelValue, extraArgs);
        }

        public void OnButtonClicked(ForceReelButtonView button, string reelValue, string extraArgs) {
            selectButton(button);
            pm.ForceReel(reelValue, extraArgs);
        }

        public void OnLocalDebugSpinClicked(ForceReelButtonView button, string reelValue, string extraArgs) {
            selectButton(button);
            pm.ForceLocalSpin(reelValue);
        }

        public void OnStopButtonClicked(ForceReelButtonView button, string value, string extraArgs) {
            selectButton(button);
            pm.StopForceReel();
        }

        public void selectButton(ForceReelButtonView button) {
            // Tests the prefab rather than customPanel. customPanel is created whenever the prefab
            // is set, so the two agree.
            if (customButtonPrefab != null)
                customPanel.Selected = false;
            selectedButton.Selected = false;
            selectedButton = button;
            button.Selected = true;
        }
    }
}
