/*
 * Connects purchase and guaranteed-daub signals to the rocket power-up tutorial. A boost purchase
 * is passed to the view, and the first guaranteed-daub animation moves the dialog manager on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace com.norvedor.videobingo
{
	public class RocketPowerupFTUEMediator : FTUEDialogMediator
	{
		private RocketPowerupFTUEView _view;
		[Inject]
		public RocketPowerupFTUEView view
		{	
			set { 
				_view = value;
				base.view = _view;
			}
			get { return _view; }
		}
		[Inject]
		public ExtraDaubsBoostPurchasedSignal extraDaubsBoostPurchasedSignal {get;set;}
		[Inject]
		public ApplyGuaranteedDaub applyGuaranteedDaub {get;set;}

		public override void OnRegister()
		{
			base.OnRegister();
			extraDaubsBoostPurchasedSignal.AddListener(OnPurchasedExtraDaubsBoost);
			applyGuaranteedDaub.AddListener(OnAnimationComplete);
		}

		private void OnPurchasedExtraDaubsBoost()
		{
			view.OnPurchase();
		}

		private void OnAnimationComplete(ENUM_DAUB_TYPE daubType)
		{
			// The listener removes itself, so only the first animation advances the tutorial.
			applyGuaranteedDaub.RemoveListener(OnAnimationComplete);
			// Calls the dialog manager's ShowNext, not the view's.
			dialogManager.ShowNext();
		}

		protected override void OnUnload()
		{
			base.OnUnload();
			extraDaubsBoostPurchasedSignal.RemoveListener(OnPurchasedExtraDaubsBoost);
		}
	}
}
