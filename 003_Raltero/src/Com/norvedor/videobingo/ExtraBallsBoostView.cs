/*
 * Drives the extra-balls boost panel. Show reveals it only when the boosts model reports extra
 * balls available: it picks the purchase button from IsCreditsEnabled, plays a pop-in clip and a
 * sound. Hide either switches everything off at once or runs HideWithAnim under a named coroutine
 * manager, which waits for a pop-out clip (with a phone variant) before deactivating. Play stores
 * a one-shot callback that HideWithAnim calls when the pop-out ends. InitView must run first,
 * because it creates the selection signal and finds the Animation that Show and HideWithAnim use.
 */
using System.Collections;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
	public class ExtraBallsBoostView : VBSceneView
	{
		[Inject]
		public BoostsModel boostsModel { get; set; }

		[Inject]
		public ConfigModel configModel { get; set; }

		[Inject]
		private VBAudioController vbAudioController;

		private OnAnimationComplete _animationCompleteCallback;

		public Signal onExtraBallsBoostSelected;

		public GameObject extraBallsPanel;
		public Button purchaseButton;
		public Button purchaseButtonCredit;

		private Animation _panelAnim;

		public bool IsCreditsEnabled { get; set; }

		/// <summary>
		/// Hide coroutines are registered under this key, and Cleanup removes the same manager so a
		/// pending HideWithAnim stops with the view.
		/// </summary>
		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.ExtraBallsBoostView";

		public override bool InitView()
		{
			base.InitView();

			UIObjectId = UIConstants.MAIN_GAME_EXTRA_BALLS_POWERUP_PANEL;

			onExtraBallsBoostSelected = new Signal();

			_panelAnim = GetComponentInChildren<Animation>();

			// The view starts hidden without animation, so the panel and both buttons are inactive
			// until Show is called.
			Hide(false);
			return true;
		}

		public override void Cleanup()
		{
			CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);

			// Remove children
			Destroy(extraBallsPanel);
			if (purchaseButton)
			{
				Destroy(purchaseButton);
			}
			if (purchaseButtonCredit)
			{
				Destroy(purchaseButtonCredit);
			}

			// Null references
			onExtraBallsBoostSelected = null;
			_panelAnim = null;
			base.Cleanup();
		}

		public override void OnToggle(bool val)
		{
			base.OnToggle(val);
			purchaseButton.interactable = val;

			if (purchaseButtonCredit)
			{
				purchaseButtonCredit.interactable = val;
			}
		}

		public override void ResetView(ResetViewVO vo)
		{
			base.ResetView(vo);
			Hide(false);
		}

		public void OnExtraBallsBoostSelected()
		{
			// Disabling the buttons before dispatching stops further presses from sending the
			// signal again until something re-enables them.
			ToggleButtonInteractable(false);
			onExtraBallsBoostSelected.Dispatch();
		}
		
		internal void Show()
		{
			if (boostsModel.isExtraBallsAvailable())
			{
				ShowButtonWithCredit(true);
				extraBallsPanel.SetActive(true);
				ToggleButtonInteractable(true);
				_panelAnim.Play("ExtraBallsBoostPopIn");
				vbAudioController.PlaySound("TripleBloop", false);
			}
		}

		internal void Hide(bool hideAnimation = true)
		{
			ToggleButtonInteractable(false);

			if (hideAnimation)
			{
				CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, HideWithAnim());
			}
			else
			{
				extraBallsPanel.SetActive(false);
				ShowButtonWithCredit(false);
			}
		}

		internal void ShowButtonWithCredit(bool show)
		{
			if (purchaseButton)
			{
				// When show is true exactly one button appears: the credit button if credits are
				// enabled, otherwise the plain one. When show is false both are hidden.
				purchaseButton.gameObject.SetActive(show && !IsCreditsEnabled);
			}

			if (purchaseButtonCredit)
			{
				purchaseButtonCredit.gameObject.SetActive(show && IsCreditsEnabled);
			}
		}

		internal IEnumerator HideWithAnim()
		{
			string animName = "ExtraBallsBoostPopOut";
			if (configModel.isPhone)
			{
				// For example, on a phone the clip played is "ExtraBallsBoostPopOut_Phone".
				animName += "_Phone";
			}

			_panelAnim.Play(animName);
			// Polls once per frame until the clip stops playing.
			while (_panelAnim.IsPlaying(animName))
				yield return 0;

			if (_animationCompleteCallback != null)
			{
				_animationCompleteCallback();
				// Cleared after the call so each Play fires its callback at most once.
				_animationCompleteCallback = null;
			}

			extraBallsPanel.SetActive(false);
			ShowButtonWithCredit(false);
		}

		internal void ToggleButtonInteractable(bool toggle)
		{
			// purchaseButton must be assigned here; only the credit button is optional.
			purchaseButton.interactable = toggle;
			if (purchaseButtonCredit)
			{
				purchaseButtonCredit.interactable = toggle;
			}
		}

		internal void Play(OnAnimationComplete callBack = null)
		{
			_animationCompleteCallback = callBack;
			Hide(true);
		}

		public delegate void OnAnimationComplete();
	}
}
