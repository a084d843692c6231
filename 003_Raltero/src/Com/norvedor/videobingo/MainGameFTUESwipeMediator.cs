/*
 * Feeds game events into the swipe tutorial view. Each valid daub calls OnDaub, and the first card
 * swipe calls OnSwipe and only then starts listening for a card swap, which calls OnSwap once. The
 * view decides whether an event matches its current action.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace com.norvedor.videobingo
{
	public class MainGameFTUESwipeMediator : MainGameFTUEMediator
	{
		private MainGameFTUESwipeView _view;
		[Inject]
		public MainGameFTUESwipeView view
		{
			set
			{
				_view = value;
				base.view = _view;
			}
			get
			{
				return _view;
			}
		}

		[Inject]
		public FTUESwipeCardsCompleteSignal ftueSwipeCardsCompleteSignal { set; get; }

		[Inject]
		public FTUESwapCardsCompleteSignal ftueSwapCardsCompleteSignal { set; get; }

		[Inject]
		public OnValidDaub onValidDaub { set; get; }

		[Inject]
		public OnShowSwipeFTUE onShowSwipeFTUE { set; get; }

		[Inject]
		public ToggleSwipe toggleSwipe { set; get; }

		[Inject]
		public PlayerModel playerModel { set; get; }

		public override void OnInit()
		{
			base.OnInit();
			view.toggleSwipe = toggleSwipe;
			view.playerModel = playerModel;
			view.InitView();
		}

		public override void OnRegister()
		{
			base.OnRegister();
			ftueSwipeCardsCompleteSignal.AddListener(OnSwipeCards);
			onValidDaub.AddListener(OnDaub);
		}

		protected override void OnShow()
		{
			base.OnShow();
			// The swipe tutorial signal is sent only on phones.
			if(ConfigModel.DeviceType == ConfigModel.ENUM_DEVICE_TYPE.Phone)
			{
				onShowSwipeFTUE.Dispatch();
			}
		}

		private void OnDaub(DaubVO vo)
		{
			view.OnDaub();
		}

		private void OnSwipeCards()
		{
			// The swipe listener removes itself so later swipes are ignored. The swap listener is
			// attached only now, so swaps before the first swipe are not counted.
			ftueSwipeCardsCompleteSignal.RemoveListener(OnSwipeCards);
			ftueSwapCardsCompleteSignal.AddListener(OnSwapCards);
			view.OnSwipe();
		}

		private void OnSwapCards()
		{
			ftueSwapCardsCompleteSignal.RemoveListener(OnSwapCards);
			view.OnSwap();
		}

		protected override void OnUnload()
		{
			base.OnUnload();
			// Covers a tutorial that unloads before the swipe or the swap has happened.
			ftueSwipeCardsCompleteSignal.RemoveListener(OnSwipeCards);
			ftueSwapCardsCompleteSignal.RemoveListener(OnSwapCards);
			onValidDaub.RemoveListener(OnDaub);
		}
	}
}
