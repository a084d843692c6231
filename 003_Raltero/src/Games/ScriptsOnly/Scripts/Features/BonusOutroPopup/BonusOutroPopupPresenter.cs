/*
 * Holds the payout from the latest Set...Values call and starts the count-up of that payout. Most
 * setters also forward their values to View, which BonusOutroPopupView.Init assigns; that must
 * happen before those calls. ShowBigMoney stores the completion callback and raises
 * OnShowBigMoney, and BigMoneyView is expected to be subscribed by then. BigMoneyView later calls
 * NotifyBigMoneyFinished, which runs the stored callback.
 */
using System;
using Raltero.Slots.Animation;

namespace Games.ScriptsOnly.Scripts.Features.BonusOutroPopup
{
	public class BonusOutroPopupPresenter : IBonusOutroPopupExecutor, IBonusOutroPopupPresenter
	{
		public Action _bigMoneyCompleteCallback;
		
		private long _payout;
		public BonusOutroPopupView View { get; set; }
		public event Action<long> OnShowBigMoney;

		public void NotifyBigMoneyFinished()
		{
			_bigMoneyCompleteCallback();
		}

		public void SetStickyWildsValues(long totalWin)
		{
			// Sticky wilds only set the payout and show nothing in View.
			_payout = totalWin;
		}

		public void SetMultiPointerValues(long wheelValue, long bet, long payout)
		{
			_payout = payout;
			View.SetMultiPointerValues(wheelValue, bet, payout);
		}

		public void SetDoubleSpinValues(long wheelsValue, long bet, long payout)
		{
			_payout = payout;
			View.SetDoubleSpinValues(wheelsValue, bet, payout);
		}

		public void SetEnvelopesValues(long totalValue, int priceTierIndex, int priceImageIndex)
		{
			_payout = totalValue;
			View.SetEnvelopesValues(totalValue, priceTierIndex, priceImageIndex);
		}

		public void ShowBigMoney(Action complete)
		{
			// Kept until NotifyBigMoneyFinished, so the sequence waits on the view's count-up.
			_bigMoneyCompleteCallback = complete;
			OnShowBigMoney(_payout);
		}
	}
}
