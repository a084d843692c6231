/*
 * View for the flow-based win tiers. On injection it registers with WinTiersPresentation and takes
 * independent audio sources. On Start it subscribes to the animator's idle, end and touch-to-skip
 * state behaviours and forwards each one to the presentation. It sets TierIndex and the outro
 * triggers, shows amounts, and plays tier and count-up sounds. All sounds are suppressed when
 * AudioOnlyFromAnimation is true. The full-screen recognizer exists from Start, but touches reach
 * the presentation only between ListenToAnyScreenTouchToSkip and
 * StopListeningToScreenTouchesForSkipping.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using TMPro;
using UnityEngine;
using Raltero.Slots.Utils;
using Zenject;

namespace Raltero.Slots.WinTiersSystem
{
	public class WinTiersView : MonoBehaviour
	{
		public Animator WinTiersAnimator;
		public TMP_Text _amountText;
		public TMP_Text OptionalKeypadAmountText;
		public AudioSource _countupAudio;
		private WinTiersPresentation _winTiersPresentation;
		private TKAnyTouchRecognizer recognizer;
		
		private IAudioSources _audioSources;
		private IAudioSource _audioSource;
		private IAudioSource _internalCountupAudio;
		private bool _audioOnlyFromAnimation;

		[Inject]
		public void Init(WinTiersPresentation winTiersPresentation, IAudioSources audioSources,
			[Inject(Id = "AudioOnlyFromAnimation")] bool audioOnlyFromAnimation)
		{
			_winTiersPresentation = winTiersPresentation;
			_winTiersPresentation.Init(this);
			_audioSources = audioSources;
			// One independent source plays the tier sounds. A second one, for count-up sounds, is
			// taken only when _countupAudio is assigned, so _countupAudio works only as a switch.
			// Without it the count-up methods do nothing.
			_audioSource = _audioSources.GetIndependentAudioSource(null);
			_audioOnlyFromAnimation = audioOnlyFromAnimation;
			if (_countupAudio != null)
			{
				_internalCountupAudio = _audioSources.GetIndependentAudioSource(null);
			}
		}

		/// <summary>
		/// Both registrations made here are undone in OnDestroy.
		/// </summary>
		private void Start()
		{
			SubscribeToMechanimEvents();
			AddGestureRecognizer();
		}

		private void OnDestroy()
		{
			UnsubscribeFromMechanimEvents();
			RemoveGestureRecognizer();
		}

		private void AddGestureRecognizer()
		{
			// Sized to the screen at Start. No handler is attached until
			// ListenToAnyScreenTouchToSkip.
			recognizer = new TKAnyTouchRecognizer(new TKRect(0, 0, Screen.width, Screen.height));
			TouchKit.addGestureRecognizer(recognizer);
		}

		private void RemoveGestureRecognizer()
		{
			// This relies on Start having created the recognizer.
			TouchKit.removeGestureRecognizer(recognizer);
			recognizer.onEnteredEvent -= OnTouchScreen;
		}

		/// <summary>
		/// A behaviour type may sit on several animator states, and each instance gets the same
		/// handler.
		/// </summary>
		private void SubscribeToMechanimEvents()
		{
			WinTiersIdleMechanimEvent[] winTiersMechanimEvents = WinTiersAnimator.GetBehaviours<WinTiersIdleMechanimEvent>();
			foreach (var ev in winTiersMechanimEvents)
			{
				ev.OnStateEntered += OnWinTiersIdleMechanimEventEntered;
			}

			WinTiersEndMechanimEvent[] winTiersEndMechanimEvents = WinTiersAnimator.GetBehaviours<WinTiersEndMechanimEvent>();
			foreach (var ev in winTiersEndMechanimEvents)
			{
				ev.OnStateEntered += OnWinTiersEndMechanimEventEntered;
			}
			
			var touchWinToSkip = WinTiersAnimator.GetBehaviours<WinTiersTouchScreenAnywhereToSkipMechanimEvent>();
			foreach (var ev in touchWinToSkip)
			{
				ev.OnStateEntered += OnAnimationTouchAnywhereToSkipMechanimEvent;
			}
		}

		private void UnsubscribeFromMechanimEvents()
		{
			WinTiersIdleMechanimEvent[] winTiersMechanimEvents = WinTiersAnimator.GetBehaviours<WinTiersIdleMechanimEvent>();
			foreach (var ev in winTiersMechanimEvents)
			{
				ev.OnStateEntered -= OnWinTiersIdleMechanimEventEntered;
			}

			WinTiersEndMechanimEvent[] winTiersEndMechanimEvents = WinTiersAnimator.GetBehaviours<WinTiersEndMechanimEvent>();
			foreach (var ev in winTiersEndMechanimEvents)
			{
				ev.OnStateEntered -= OnWinTiersEndMechanimEventEntered;
			}
			
			var touchWinToSkip = WinTiersAnimator.GetBehaviours<WinTiersTouchScreenAnywhereToSkipMechanimEvent>();
			foreach (var ev in touchWinToSkip)
			{
				ev.OnStateEntered -= OnAnimationTouchAnywhereToSkipMechanimEvent;
			}
		}

		private void OnAnimationTouchAnywhereToSkipMechanimEvent(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			_winTiersPresentation.OnAnimationIntroTouchAnywhereToSkip();
		}

		private void OnWinTiersIdleMechanimEventEntered(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			_winTiersPresentation.OnAnimationIdle();
		}

		private void OnWinTiersEndMechanimEventEntered(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			// The animator parameters are reset before the presentation is notified, so whatever
			// it starts next begins from TierIndex 0 with no pending outro.
			ResetAnimation();
			_winTiersPresentation.OnAnimationEnded();
		}
		
		/// <summary>
		/// Only TierIndex is set; the animator's transitions react to it. The tier sound replaces
		/// whatever clip was playing.
		/// </summary>
		public void PlayAnimation(int nextTierAnimationTriggerIndex, AudioClip tierSFX)
		{
			WinTiersAnimator.SetInteger("TierIndex", nextTierAnimationTriggerIndex);
			if (!_audioOnlyFromAnimation)
			{
				_audioSource.clip = tierSFX;
				_audioSource.Play();
			}
		}

		public void TriggerOutro(AudioClip tierSFXTerminator)
		{
			WinTiersAnimator.SetTrigger("TriggerOutro");
			if (!_audioOnlyFromAnimation)
			{
				_audioSource.Stop();
				_audioSource.clip = tierSFXTerminator;
				_audioSource.Play();
			}
		}
	
		/// <summary>
		/// TierIndex is set before the trigger so the fast outro runs for the given tier.
		/// </summary>
		public void TriggerFastOutro(int tierIndex, AudioClip tierSFXTerminator)
		{
			WinTiersAnimator.SetInteger("TierIndex", tierIndex);
			WinTiersAnimator.SetTrigger("TriggerFastOutro");
			if (!_audioOnlyFromAnimation)
			{
				_audioSource.Stop();
				_audioSource.clip = tierSFXTerminator;
				_audioSource.Play();
			}
		}

		public void ShowWinAmount(long winAmount)
		{
			// Always uses the PlainOver10K coin format.
			string formattedValue = FormattingTools.FormatCoins(winAmount, CoinFormat.PlainOver10K);
			_amountText.text = formattedValue;
			if (OptionalKeypadAmountText != null)
			{
				OptionalKeypadAmountText.text = formattedValue;
			}
		}

		public void ListenToAnyScreenTouchToSkip()
		{
			// Removing first keeps repeated calls from adding the handler twice. Removing a
			// handler that is not attached does nothing in C#.
			StopListeningToScreenTouchesForSkipping();
			recognizer.onEnteredEvent += OnTouchScreen;
		}

		private void OnTouchScreen(TKAnyTouchRecognizer obj)
		{
			_winTiersPresentation.OnTouchedScreenToSkip();
		}
		
		public void StopListeningToScreenTouchesForSkipping()
		{
			recognizer.onEnteredEvent -= OnTouchScreen;
		}

		/// <summary>
		/// TierIndex 0 is the value this view treats as idle.
		/// </summary>
		private void ResetAnimation()
		{
			WinTiersAnimator.SetInteger("TierIndex", 0);
			WinTiersAnimator.ResetTrigger("TriggerOutro");
			WinTiersAnimator.ResetTrigger("TriggerFastOutro");
		}
		
		public void PlayCountUpSFX(AudioClip clip, bool loop)
		{
			if (!_audioOnlyFromAnimation && _internalCountupAudio != null)
			{
				_internalCountupAudio.clip = clip;
				_internalCountupAudio.loop = loop;
				_internalCountupAudio.Play();
			}
		}

		/// <summary>
		/// Stops the count-up, then plays abortClip once without looping.
		/// </summary>
		public void StopCountUpSFX(AudioClip abortClip)
		{
			if (!_audioOnlyFromAnimation && _internalCountupAudio != null)
			{
				_internalCountupAudio.Stop();
				_internalCountupAudio.loop = false;
				_internalCountupAudio.clip = abortClip;
				_internalCountupAudio.Play();
			}
		}
	}
}
