/*
 * Animator-based view for the win tiers. On injection it gives itself to the presenter as its View
 * and hands the presenter to every WinTierAnimatorState behaviour on its animator. It sets the
 * Tier, Start and Stop animator parameters, hosts the presenter's coroutines, and writes formatted
 * amounts to whichever text components are assigned.
 */
using Raltero.Slots.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.WinTiersSystem
{
    public class WinTierAnimatorView : MonoBehaviour
    {
        [SerializeField] private CoinFormat _coinFormat;
        [SerializeField] private Text _textUI;
        [SerializeField] private TMP_Text _textTMP;
        [SerializeField] private Animator _animator;
        
        [Inject]
        public void Init(WinTierAnimatorPresenter presenter)
        {
            presenter.View = this;
            // This lets the animator states call the presenter's Enter and Exit methods for their
            // tier.
            var behaviours = _animator.GetBehaviours<WinTierAnimatorState>();
            foreach (var behaviour in behaviours)
            {
                behaviour.Presenter = presenter;                
            }
        }

        public void StartTier(WinTiers tier)
        {
            // Clearing a Stop trigger left set from an earlier rollup keeps it from firing as soon
            // as the new tier starts.
            _animator.ResetTrigger("Stop");
            _animator.SetInteger("Tier", (int) tier);
            _animator.SetTrigger("Start");
        }

        public void StopTier()
        {
            _animator.ResetTrigger("Stop");
            _animator.ResetTrigger("Start");
            // Sets Tier to -1 and clears both triggers, leaving no tier selected.
            _animator.SetInteger("Tier", -1);
        }

        public void StopRollup()
        {
            _animator.SetTrigger("Stop");
        }

        public void ShowWinAmount(long winAmount)
        {
            string formattedValue = FormattingTools.FormatCoins(winAmount, _coinFormat);
            if (_textUI != null)
            {
                _textUI.text = formattedValue;
            }
            if (_textTMP != null)
            {
                _textTMP.text = formattedValue;
            }
        }
    }
}
