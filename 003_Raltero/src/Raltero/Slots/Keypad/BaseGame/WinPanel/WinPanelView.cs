/*
 * Scene side of the win panel. It subscribes to the model's show and hide events for the panel,
 * the good-luck label and the win label, and switches the matching GameObjects on or off. The
 * good-luck label and the win count-up field swap places: showing one hides the other. Each
 * optional child object is null-checked, so an unassigned one is skipped.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.WinPanel
{
    public class WinPanelView : MonoBehaviour
    {
        #region PRIVATE FIELDS
        [SerializeField]
        private GameObject goodLuckLabel;
        [SerializeField]
        private GameObject winCountupField;
        [SerializeField]
        private GameObject winLabel;

        IWinPanelPM winPanelPM;

        /// <summary>
        /// Inspector flag that marks this panel as the free spins panel; Show uses it to decide
        /// whether to appear.
        /// </summary>
        [SerializeField]
        private bool freeSpinsMode;
        #endregion PRIVATE FIELDS
        [Inject]
        void Init(IWinPanelPM winPanelPM)
        {
            this.winPanelPM = winPanelPM;
            this.winPanelPM.HideRequested += Hide;
            this.winPanelPM.ShowRequested += Show;
            this.winPanelPM.ShowGoodLuckMessageRequested += ShowGoodLuckMessage;
            this.winPanelPM.HideGoodLuckMessageRequested += HideGoodLuckMessage;
            this.winPanelPM.ShowWinLabelMessageRequested += ShowWinLabelMessage;
            this.winPanelPM.HideWinLabelMessageRequested += HideWinLabelMessage;
        }

        private void HideWinLabelMessage()
        {
            if (winLabel != null)
            {
                winLabel.SetActive(false);
            }
        }

        private void ShowWinLabelMessage()
        {
            if (winLabel != null)
            {
                winLabel.SetActive(true);
            }
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// A free spins mode panel always shows; a base panel shows only outside free spins. For
        /// example, freeSpinsMode false with isInFreespins true leaves the panel's active state
        /// unchanged rather than hiding it.
        /// </summary>
        private void Show(bool isInFreespins)
        {
            if (freeSpinsMode || !isInFreespins)
            {
                gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Replaces the count-up field with the good-luck label; HideGoodLuckMessage reverses this.
        /// </summary>
        private void ShowGoodLuckMessage()
        {
            if (goodLuckLabel != null)
            {
                goodLuckLabel.SetActive(true);
            }

            if (winCountupField != null)
            {
                winCountupField.SetActive(false);
            }
        }

        private void HideGoodLuckMessage()
        {
            if (goodLuckLabel != null)
            {
                goodLuckLabel.SetActive(false);
            }

            if (winCountupField != null)
            {
                winCountupField.SetActive(true);
            }
        }
    }
}
