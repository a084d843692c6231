/*
 * Fills the bonus outro popup with one group of text fields for each bonus type and drives the
 * envelopes animator. Init registers this component as the presenter's View, so the presenter's
 * Set...Values calls reach the matching method here. Each method formats its amounts with
 * FormattingTools.FormatCoins and touches only its own group's fields.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Setup;
using Raltero.Slots.Utils;
using TMPro;
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Features.BonusOutroPopup
{
	public class BonusOutroPopupView : MonoBehaviour
	{
		/// <summary>
		/// Multi pointer group: wheel value, bet and payout.
		/// </summary>
		[SerializeField] 
		private TextFieldWrapper multiPointerWheelValue;
		
		[SerializeField] 
		private TextFieldWrapper multiPointerBet;

		[SerializeField] 
		private TextFieldWrapper multiPointerPayout;
		
		/// <summary>
		/// Envelopes group: the total value text and the animator that shows the prize picture.
		/// </summary>
		[SerializeField] 
		private TextFieldWrapper envelopesPrice;

		[SerializeField] 
		private Animator envelopesAnimator;
		
		
		/// <summary>
		/// Double spin group, filled in the same way as the multi pointer group.
		/// </summary>
		[SerializeField] 
		private TextFieldWrapper doubleSpinWheelValue;

		[SerializeField] 
		private TextFieldWrapper doubleSpinBet;

		[SerializeField] 
		private TextFieldWrapper doubleSpinPayout;


		private IBonusOutroPopupPresenter _presenter;

		/// <summary>
		/// Names of the float parameters on envelopesAnimator; they must match the parameters
		/// defined in that animator controller.
		/// </summary>
		private const string PRIZE = "Prize";
		private const string PRIZE_TIER = "PrizeTier";

		[Inject]
		public void Init(IBonusOutroPopupPresenter presenter)
		{
			_presenter = presenter;
			// Without this assignment the presenter's View stays unset and its forwarding calls
			// have nowhere to go.
			_presenter.View = this;
		}

		public void SetMultiPointerValues(long wheelValue, long bet, long payout)
		{
			multiPointerWheelValue.text = FormattingTools.FormatCoins(wheelValue);
			multiPointerBet.text = FormattingTools.FormatCoins(bet);
			multiPointerPayout.text = FormattingTools.FormatCoins(payout);
		}

		public void SetEnvelopesValues(long totalValue, int priceTierIndex, int priceImageIndex)
		{
			envelopesPrice.text = FormattingTools.FormatCoins(totalValue);
			// The int indices are converted to floats for the animator parameters; for example,
			// tier 2 becomes 2.0.
			envelopesAnimator.SetFloat(PRIZE_TIER, priceTierIndex);
			envelopesAnimator.SetFloat(PRIZE, priceImageIndex);
		}
		
		public void SetDoubleSpinValues(long wheelsValue, long bet, long payout)
		{
			doubleSpinWheelValue.text = FormattingTools.FormatCoins(wheelsValue);
			doubleSpinBet.text = FormattingTools.FormatCoins(bet);
			doubleSpinPayout.text = FormattingTools.FormatCoins(payout);
		}
	}
}
