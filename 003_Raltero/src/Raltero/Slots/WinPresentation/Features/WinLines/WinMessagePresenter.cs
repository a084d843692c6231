/*
 * Shows a formatted win amount in a text label and toggles an animator bool to show or hide the
 * message. Start computes the bool's hash once from the configured parameter name, and Show and
 * Hide both use that hash.
 */
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Utils;
using TMPro;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public class WinMessagePresenter : MonoBehaviour, IWinMessagePresenter
    {
        [SerializeField]
        // ReSharper disable once UnassignedField.Global
        private Animator animator;
        [SerializeField]
        // ReSharper disable once UnassignedField.Global
        private string showBoolParameter;
        [SerializeField]
        // ReSharper disable once UnassignedField.Global
        private TMP_Text messageLabel;
        [SerializeField]
        // ReSharper disable once UnassignedField.Global
        private string winMessageFormat;

        private int showBoolParameterHash;

        public void Start()
        {
            showBoolParameterHash = Animator.StringToHash(showBoolParameter);
        }

        public void Show(WinLineVO winLineVO)
        {
            // The configured format receives the coin-formatted win value as its first argument.
            messageLabel.text = string.Format(winMessageFormat, winLineVO.WinValue.FormatCoins());
            animator.SetBool(showBoolParameterHash, true);
        }

        public void Hide()
        {
            animator.SetBool(showBoolParameterHash, false);
        }
    }
}
