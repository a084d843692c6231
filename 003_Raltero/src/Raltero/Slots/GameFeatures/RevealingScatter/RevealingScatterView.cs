/*
 * A single animated scatter that slides into place, reveals an award and fades away, reporting
 * each stage through an event. Callers place it with ShowAtPosition and wait for
 * ScatterInPosition. They then call RevealAward and wait for ScatterRevealed. Finally they call
 * FadeOut, after which the GameObject is destroyed and ScatterDestroyed is raised.
 */
using System;
using Between;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.WinPresentation.Features.SpineFeatures;
using Raltero.Slots.Audio;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.RevealingScatter
{
	public class RevealingScatterView : MonoBehaviour
	{
		public event Action<RevealingScatterView> ScatterInPosition;
		public event Action<RevealingScatterView> ScatterRevealed;
		public event Action<RevealingScatterView> ScatterDestroyed;
		
		private Animator ScattersAnimator;
		
		private ITilesGridInfoModel tilesGridInfo;
		private IAudioSources audioSources;
		private IAudioClipModel audioClipModel;
		private Vector2Tween tween;
		private int awardAmount;
		private ScatterAwardType awardType;

		public RevealingScatterVO revealingScatterVO { private get; set;}

		public RevealingScatterVisualElements Elements;
		
		[Inject]
		public void Initialize(ITilesGridInfoModel tilesGridInfo, IAudioSources audioSources, IAudioClipModel audioClipModel, ITicker ticker)
		{
			this.tilesGridInfo = tilesGridInfo;
			this.audioSources = audioSources;
			this.audioClipModel = audioClipModel;
			this.ticker = ticker;
		}

		private void OnDestroy()
		{
			// Clears every subscriber list so that no handler is called after destruction.
			ScatterInPosition = null;
			ScatterRevealed = null;
			ScatterDestroyed = null;
		}

		private ITicker ticker;

		public void ShowAtPosition(Vector2 startingPosition, int reelIndex)
		{
			transform.position = startingPosition;
			ShiftToCenterOfReelX(reelIndex);
		}

		private void ShiftToCenterOfReelX(int reelCoordX)
		{
			var to = tilesGridInfo.GetReelCenterPointWorldPosition((uint) reelCoordX);
			// Tweens from the current position to the reel's center point over the curve's length.
			// The ticker advances the tween on each tick until OnTweenCompleted unhooks it.
			tween = new Vector2Tween(transform.position, to, GetVerticalSlidingDuration(), VerticalEasingFunc);
			tween.ValueUpdated += (updatedValue) => { transform.position = updatedValue; };
			tween.Completed += OnTweenCompleted;

			ticker.SecondsTicked += tween.Update;
			audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(RevealingScatterSound.ShiftIntoPlace));
		}

		private float GetVerticalSlidingDuration()
		{
			// The duration is the time of the curve's last key. The curve needs at least one key,
			// or the index becomes -1 and this throws.
			return revealingScatterVO.SlidingCurve.keys[revealingScatterVO.SlidingCurve.keys.Length - 1].time;
		}
		
		private float VerticalEasingFunc(float value)
		{
			// Scales the tween's input by the curve length, so an input of 1 evaluates the last
			// key. For example, with a last key at 0.8, an input of 0.5 evaluates the curve at
			// 0.4.
			value *= GetVerticalSlidingDuration();
			return revealingScatterVO.SlidingCurve.Evaluate(value);
		}

		private void OnTweenCompleted(float remainingTime)
		{
			ticker.SecondsTicked -= tween.Update;
			tween.Completed -= OnTweenCompleted;

			tween = null;
			
			ScatterInPosition?.Invoke(this);
		}

		public void RevealAward(int amount, ScatterAwardType awardType)
		{
			awardAmount = amount;
			this.awardType = awardType;
			SetupElements();
			
			// The handler is attached before the trigger fires so the state exit is not missed,
			// and it removes itself on exit.
			GetComponent<Animator>().GetBehaviour<AttentionCompletedMechanimEvent>().OnStateExited +=  OnRevealComplete;
			GetComponent<Animator>().SetTrigger("TriggerBonus");
			
			audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(RevealingScatterSound.StartRevealing));
		}

		private void SetupElements()
		{
			// Only one of the two labels is shown: the multiplier label for Multipler awards and
			// the spins label for every other type.
			Elements.BonusMultiplierLabel.SetActive(awardType == ScatterAwardType.Multipler);
			Elements.BonusSpinsLabel.SetActive(awardType != ScatterAwardType.Multipler);
		 
			if (awardType == ScatterAwardType.Multipler)
			{
				Elements.GetBonusMultiplierFor(awardAmount).SetActive(true);
				Elements.BonusX.SetActive(true);
				
				return;
			}

			var bonusSpinLabelObject = Elements.GetBonusSpinFor(awardAmount);
			bonusSpinLabelObject.SetActive(true);
			
			// Spin awards of 10 or more also activate the first child of the matching label. For
			// example, 12 activates Bonus_12 and its first child, while 9 activates only Bonus_9.
			if (awardAmount >= 10)
			{
				bonusSpinLabelObject = bonusSpinLabelObject.transform.GetChild(0).gameObject;
				bonusSpinLabelObject.SetActive(true);
			}
		}
		
		private void OnRevealComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			GetComponent<Animator>().GetBehaviour<AttentionCompletedMechanimEvent>().OnStateExited -=  OnRevealComplete;
			ScatterRevealed?.Invoke(this);
		}
		
		public void PlaySoundRevealed()
		{
			audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(RevealingScatterSound.Revealed));
		}

		public void FadeOut()
		{
			GetComponent<Animator>().GetBehaviour<SpineAnimatorEventFade>().OnStateExited += OnFadeOutComplete;
			GetComponent<Animator>().SetTrigger("TriggerFade");
		}
		
		private void OnFadeOutComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			GetComponent<Animator>().GetBehaviour<SpineAnimatorEventFade>().OnStateExited -= OnFadeOutComplete;
			
			// Destroy takes effect later in the frame, so ScatterDestroyed still reaches its
			// subscribers before OnDestroy clears them.
			Destroy(gameObject);
			ScatterDestroyed?.Invoke(this);
		}
    
		public class Factory : IFactory<RevealingScatterView>
		{
			[Inject]
			private IInstantiator instantiator;
			
			private GameObject prefab;
			private RevealingScatterVO revealingScatterVO;
			
			public Factory(GameObject prefab, RevealingScatterVO revealingScatterVO)
			{
				this.prefab = prefab;
				this.revealingScatterVO = revealingScatterVO;
			}
    
			public RevealingScatterView Create()
			{
				// Instantiates the prefab with injection, then adds a new RevealingScatterView,
				// which Zenject injects. The settings and visual elements are assigned afterwards,
				// so they are still unset while Initialize runs.
				var instance = instantiator.InstantiatePrefab(prefab);
				var scatterView = instantiator.InstantiateComponent<RevealingScatterView>(instance);

				scatterView.revealingScatterVO = revealingScatterVO;
				scatterView.Elements = instance.GetComponent<RevealingScatterVisualElements>();
				return scatterView;
			}
		}
	}
}
