/*
 * Shows a win message for one payline by formatting its text and setting an Animator bool, and
 * hides it by clearing that bool.
 */
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines;
using TMPro;
using UnityEngine;

namespace Raltero.Slots.SPK_Classic777
{
    public class WinMessageClassic777 : MonoBehaviour, IWinMessagePresenter
    {
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private string showBoolParameter;

        [SerializeField]
        private TMP_Text messageLabel;

        [SerializeField]
        private string winMessageFormat;

        private int showBoolParameterHash;

        public void Start()
        {
            // Show and Hide both use this hash, so Start must run before either is called.
            showBoolParameterHash = Animator.StringToHash(showBoolParameter);
        }

        public void Show(WinLineVO winLineVO)
        {
            // winMessageFormat receives the payline ID as {0} and the formatted coin value as {1}.
            messageLabel.text = string.Format(winMessageFormat, winLineVO.PaylineID,
                FormattingTools.FormatCoins(winLineVO.WinValue));

            animator.SetBool(showBoolParameterHash, true);
        }

        public void Hide()
        {
            animator.SetBool(showBoolParameterHash, false);
        }
    }
}
