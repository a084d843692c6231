/*
 * Drives the extra-daubs boost panel. A Unity Animation handles pop-in and pop-out, and a
 * SkeletonAnimation plays idle and main clips. InitView must run first: it creates the selection
 * signal, finds both animation components, puts the skeleton renderer on the "UI" sorting layer,
 * and leaves the panel off with the button disabled. Show is gated by extra-daubs availability; it
 * pops the panel in and loops the idle clip. Play runs the main clip, spawns a particle burst
 * shortly before it ends, waits, calls the stored callback once, and then hides.
 */
using System.Collections;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
	public class ExtraDaubsBoostView : VBSceneView
	{
		[Inject]
		public BoostsModel boostsModel { get; set; }

		[Inject]
		private VBAudioController vbAudioController;

		private OnAnimationComplete _animationCompleteCallback;

		public Signal onExtraDaubsBoostSelected;

		public GameObject extraDaubsPanel;
		public Button purchaseButton;
		public GameObject purchaseButtonBuy;
		public GameObject purchaseButtonBuyCredit;
		public GameObject purchaseButtonFTUE;
		public GameObject particleBurstPrefab;
		public Transform particleBurstMarker;
		/// <summary>
		/// Seconds before the end of the main clip at which the particle burst spawns.
		/// </summary>
		public float particleBurstDelay = 0.2f;

		private SkeletonAnimation _skeletonAnimation;
		private Animation _panelAnim;
		/// <summary>
		/// Set by SetMainAnimation and read by Play to time the burst.
		/// </summary>
		private float _currentAnimDuration;
		public RectTransform resetTransform;

		public bool IsCreditsEnabled { get; set; }

		public override void ResetView(ResetViewVO vo)
		{
			ShowFTUEButtons(false);
			base.ResetView(vo);
		}

		public override void Cleanup()
		{
			// Remove children
			Destroy(extraDaubsPanel);
			Destroy(purchaseButton);
			if (purchaseButtonBuy)
			{
				Destroy(purchaseButtonBuy);
			}
			if (purchaseButtonBuyCredit)
			{
				Destroy(purchaseButtonBuyCredit);
			}
			Destroy(purchaseButtonFTUE);

			// Null references
			onExtraDaubsBoostSelected = null;
			_skeletonAnimation = null;
			_panelAnim = null;
			base.Cleanup();
		}

		public override void OnToggle(bool val)
		{
			base.OnToggle(val);
			purchaseButton.interactable = val;
		}

		public override void ResetViewPosition(ResetViewPositionVO vo)
		{
			base.ResetViewPosition(vo);
			// Only x is taken from resetTransform; y and z are kept.
			transform.localPosition = new Vector3(resetTransform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		}

		public override void PlayGameStartAnim(GameStartDataVO vo)
		{
			base.PlayGameStartAnim(vo);
			// Tweens x back to initPosition.x over the game-start animation duration.
			LeanTween.moveLocalX(gameObject, initPosition.x, vo.animDuration);
		}

		public override bool InitView()
		{
			base.InitView();

			UIObjectId = UIConstants.MAIN_GAME_ROCKET_POWERUP_PANEL;

			onExtraDaubsBoostSelected = new Signal();

			_panelAnim = GetComponentInChildren<Animation>();

			_skeletonAnimation = GetComponentInChildren<SkeletonAnimation>(true);
			if (_skeletonAnimation != null)
			{
				_skeletonAnimation.gameObject.GetComponent<MeshRenderer>().sortingLayerName = "UI";
			}			

			ShowFTUEButtons(false);
			ToggleButtonInteractable(false);
			extraDaubsPanel.SetActive(false);

			return true;
		}

		public void OnExtraDaubsBoostSelected()
		{
			vbAudioController.PlaySound("Click", false);
			ToggleButtonInteractable(false);
			onExtraDaubsBoostSelected.Dispatch();
		}

		internal void ShowFTUEButtons(bool show)
		{
			purchaseButtonFTUE.SetActive(show);
			if (purchaseButtonBuy)
			{
				// With show false, exactly one buy button is active, chosen by IsCreditsEnabled.
				// With show true, both buy buttons are hidden and the FTUE button is shown.
				purchaseButtonBuy.SetActive(!show && !IsCreditsEnabled);
			}

			if (purchaseButtonBuyCredit)
			{
				purchaseButtonBuyCredit.SetActive(!show && IsCreditsEnabled);
			}
		}

		internal void ShowWithFTUE()
		{
			ShowFTUEButtons(true);
			// FTUE buttons are set first. If extra daubs are unavailable, Show does nothing and
			// the panel stays hidden.
			Show();
		}

		internal void Show()
		{
			if (boostsModel.isExtraDaubsAvailable())
			{
				extraDaubsPanel.SetActive(true);
				ToggleButtonInteractable(true);
				_panelAnim.Play("PopIn");
				SetIdleAnimation();
			}
		}

		internal void Hide()
		{
			ToggleButtonInteractable(false);
			// Runs on this view's own StartCoroutine, not a named coroutine manager.
			StartCoroutine(HideWithAnim());
		}
		
		internal IEnumerator HideWithAnim()
		{
			// Only an active panel is animated out, so Hide on a hidden panel just disables the
			// button.
			if (extraDaubsPanel.activeSelf)
			{
				_panelAnim.Play("PopOut");
				while (_panelAnim.IsPlaying("PopOut"))
					yield return 0;

				extraDaubsPanel.SetActive(false);
			}
		}

		internal void ToggleButtonInteractable(bool toggle)
		{
			purchaseButton.interactable = toggle;
		}

		internal IEnumerator Play(OnAnimationComplete callBack = null)
		{
			_animationCompleteCallback = callBack;
			SetMainAnimation();
			vbAudioController.PlaySound("SFX_Rocket", false);
			// For example, a 1.5 s main clip with the default 0.2 s delay waits 1.3 s, spawns the
			// burst, and then waits another 2.5 s. SetMainAnimation must come first because it
			// sets _currentAnimDuration.
			yield return new WaitForSeconds(_currentAnimDuration - particleBurstDelay);
			if (particleBurstPrefab != null)
			{
				var go = Instantiate(particleBurstPrefab);
				// After parenting to the marker, local scale and position are reset so the burst
				// sits exactly on the marker at unit scale.
				go.GetComponent<RectTransform>().SetParent(transform.parent);
				go.transform.SetParent(particleBurstMarker);
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
			}
			yield return new WaitForSeconds(2.5f);

			if (_animationCompleteCallback != null)
			{
				// The callback runs before Hide. In the mediator, this is where the guaranteed
				// daub is applied.
				_animationCompleteCallback();
				_animationCompleteCallback = null;
			}
			Hide();
		}

		internal void SetMainAnimation()
		{
			// Requires the skeleton found in InitView and a clip named "Main1". The clip plays
			// once and its length is stored for timing.
			var animation = _skeletonAnimation.skeleton.Data.FindAnimation("Main1");
			_currentAnimDuration = animation.Duration;
			_skeletonAnimation.loop = false;
			_skeletonAnimation.AnimationName = animation.Name;
		}

		internal void SetIdleAnimation()
		{
			var animation = _skeletonAnimation.skeleton.Data.FindAnimation("Idle1");
			// The idle clip loops until SetMainAnimation replaces it.
			_skeletonAnimation.loop = true;
			_skeletonAnimation.AnimationName = animation.Name;
			_skeletonAnimation.Reset();
		}

		public override void PlayGameOverAnim(GameOverDataVO vo)
		{
			base.PlayGameOverAnim(vo);
			// On game over the panel pops out if it is showing, and the button is disabled either
			// way.
			Hide();
		}

		public delegate void OnAnimationComplete();
	}
}
