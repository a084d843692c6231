/*
 * Plays the revealing-scatter sequence in answer to the presentation model's events. It creates
 * one scatter view per MoveScatterFromPosition and tracks each one by index with a progress state.
 * When all scatters are in position, it fades in a dark overlay and spawns particles at scatter 2.
 * When the particles idle, it calls ScattersInPosition, and the model then raises RevealScatter
 * per index. After all are revealed it waits TimeToWaitToDispose on the ticker and fades
 * everything out. Once the particles are destroyed, it stops the loop sound and calls
 * ScattersCompleted.
 */
using System.Collections.Generic;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.VisualComponents;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.RevealingScatter
{
	public class RevealingScatterContainerView : MonoBehaviour
	{
		IRevealingScatterContainerPM revealingScatterContainerPM;
		IFactory<RevealingScatterView> revealingScatterFactory;
		IFactory<BackgroundParticlesView> backgroundParticlesFactory;
		IFactory<VisualComponents.DarkReelsOverlay.SolidDarkOverlayView> darkOverlayViewFactory;
		IAudioSources audioSources;
		IAudioClipModel audioClipModel;

		RevealingScatterVO revealingScatterVO;
		AudioClip clipToResume;
		Between.Unity.TimerTween tween;
		BackgroundParticlesView backgroundParticlesView;
		VisualComponents.DarkReelsOverlay.SolidDarkOverlayView darkOverlayView;
		ITicker ticker;
		
		[SerializeField] 
		private float fadeInTime = 1f;
		[SerializeField] 
		private float fadeOutTime = 1f;

		/// <summary>
		/// Progress record for one scatter view; only state drives the sequence here.
		/// </summary>
		internal class ScatterInView
		{
			public RevealingScatterView scatter;
			public ScatterInViewState state;
			public bool InPosition;
			public bool Revealed;
		}
		
		/// <summary>
		/// The states run in this order for each scatter; the all-in-state checks look for
		/// InPosition and then Revealed.
		/// </summary>
		internal enum ScatterInViewState
		{
			Moving,
			InPosition,
			Revealing,
			Revealed
		}

		/// <summary>
		/// Keyed by the model's 1-based index; it is emptied when the fade-out starts, so the next
		/// sequence begins with no entries.
		/// </summary>
		Dictionary<int, ScatterInView> scattersCompleted = new Dictionary<int, ScatterInView>();

		[Inject]
		public void Initialize(IRevealingScatterContainerPM revealingScatterContainerPM,
			IFactory<RevealingScatterView> factory, IFactory<BackgroundParticlesView> backgroundParticlesViewFactory,
			RevealingScatterVO revealingScatterVO,
			IFactory<VisualComponents.DarkReelsOverlay.SolidDarkOverlayView> darkOverlayView,
			IAudioSources audioSources, IAudioClipModel audioClipModel,
			ITicker ticker)
		{
			revealingScatterFactory = factory;
			backgroundParticlesFactory = backgroundParticlesViewFactory;
			this.revealingScatterContainerPM = revealingScatterContainerPM;
			// Subscribing at injection means the view sees the first move event of every sequence.
			this.revealingScatterContainerPM.MoveScatterFromPosition += OnMoveScatterFromPosition;
			this.revealingScatterContainerPM.RevealScatter += OnRevealScatter;
			this.revealingScatterVO = revealingScatterVO;
			darkOverlayViewFactory = darkOverlayView;
			this.audioSources = audioSources;
			this.audioClipModel = audioClipModel;
			this.ticker = ticker;
		}

		public void OnMoveScatterFromPosition(Vector2 scatterStartPosition, int reelIndex)
		{
			// Index 1 is raised first, so the loop sound starts once per sequence.
			if (reelIndex == 1)
			{
				PlayScatterLoop();
			}
			RevealingScatterView scatterView = revealingScatterFactory.Create();
			scatterView.ScatterInPosition += OnScatterInPosition;
			// The entry is registered before ShowAtPosition, so a ScatterInPosition raised during
			// that call still finds it.
			scattersCompleted[reelIndex] = CreateScatterInView(scatterView);
			scatterView.ShowAtPosition(scatterStartPosition, reelIndex);
		}

		ScatterInView CreateScatterInView(RevealingScatterView scatterView)
		{
			return new ScatterInView
			{
				scatter = scatterView,
				state = ScatterInViewState.Moving
			};
		}

		void OnScatterInPosition(RevealingScatterView scatterView)
		{
			scatterView.ScatterInPosition -= OnScatterInPosition;
			ChangeScatterInViewState(scatterView, ScatterInViewState.InPosition);

			// This counts only registered entries. It works because the model raises all the move
			// events in one loop before any scatter can arrive.
			if (AllScattersOnState(ScatterInViewState.InPosition))
			{
				darkOverlayView = darkOverlayViewFactory.Create();
				darkOverlayView.FadeIn(fadeInTime);

				CreateParticlesBackground();
			}
		}

		void ChangeScatterInViewState(RevealingScatterView scatterView, ScatterInViewState newState)
		{
			foreach (ScatterInView scatterInView in scattersCompleted.Values)
			{
				if (scatterInView.scatter == scatterView)
				{
					scatterInView.state = newState;
					return;
				}
			}
		}

		/// <summary>
		/// Returns true for an empty dictionary.
		/// </summary>
		bool AllScattersOnState(ScatterInViewState state)
		{
			foreach (ScatterInView scatterInView in scattersCompleted.Values)
			{
				if (scatterInView.state != state)
				{
					return false;
				}
			}

			return true;
		}
		
		void CreateParticlesBackground()
		{
			backgroundParticlesView = backgroundParticlesFactory.Create();
			backgroundParticlesView.Idling += OnParticlesInPlace;
			// Needs an entry under index 2, or the lookup throws KeyNotFoundException.
			backgroundParticlesView.transform.position = scattersCompleted[2].scatter.transform.position;
			backgroundParticlesView.Play();
		}

		void OnParticlesInPlace()
		{
			backgroundParticlesView.Idling -= OnParticlesInPlace;
			// Hands control back to the model, which schedules the timed reveals.
			revealingScatterContainerPM.ScattersInPosition();
		}
		
		void OnRevealScatter(int reelIndex, ScatterInfo scatterInfo)
		{
			// The state is set directly by index here, while the later transition to Revealed
			// searches by view.
			scattersCompleted[reelIndex].state = ScatterInViewState.Revealing;
			scattersCompleted[reelIndex].scatter.ScatterRevealed += OnScatterRevealed;
			scattersCompleted[reelIndex].scatter.RevealAward(scatterInfo.AwardAmount, scatterInfo.AwardType);
		}

		void OnScatterRevealed(RevealingScatterView scatterView)
		{
			scatterView.ScatterRevealed -= OnScatterRevealed;
			ChangeScatterInViewState(scatterView, ScatterInViewState.Revealed);
			if (AllScattersOnState(ScatterInViewState.Revealed))
			{
				WaitToDestroy();
			}
		}

		void WaitToDestroy()
		{
			// The timer advances only through ticker.SecondsTicked, so the wait is measured in
			// ticker seconds.
			tween = new Between.Unity.TimerTween(revealingScatterVO.TimeToWaitToDispose);
			tween.Completed += OnWaitToDestroyCompleted;
			ticker.SecondsTicked += tween.Update;
		}

		void OnWaitToDestroyCompleted(float timeRemaining)
		{
			// Unhooks the timer before teardown, so it stops receiving ticks.
			ticker.SecondsTicked -= tween.Update;
			tween.Completed -= OnWaitToDestroyCompleted;
			tween = null;
			DestroyElements();
		}

		void DestroyElements()
		{
			foreach (var scatterInView in scattersCompleted.Values)
			{
				scatterInView.scatter.FadeOut();
			}

			// Subscribing before FadeOut makes sure the destruction is caught.
			backgroundParticlesView.Destroyed += OnBackgroundDestroyed;
			backgroundParticlesView.FadeOut();
			darkOverlayView.FadeOut(fadeOutTime);
			scattersCompleted.Clear();
		}

		void OnBackgroundDestroyed()
		{
			backgroundParticlesView.Destroyed -= OnBackgroundDestroyed;
			backgroundParticlesView = null;
			// Stops the loop sound started by PlayScatterLoop.
			ResumeOriginalAudioClip();
			// The model unhooks its ticker and raises Completed.
			revealingScatterContainerPM.ScattersCompleted();
		}

		void PlayScatterLoop()
		{
			audioSources.SoundEffects.clip = audioClipModel.GetAudioClip(RevealingScatterSound.Loop);
			audioSources.SoundEffects.Play();
		}

		void ResumeOriginalAudioClip()
		{
			audioSources.SoundEffects.Stop();
		}
	}
}
