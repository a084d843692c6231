/*
 * Decides whether the current win earns a five-of-a-kind presentation and passes it between
 * callers and the view. RequestFiveOfAKind raises AnimationRequested and plays the effect and the
 * voice-over when the win is eligible; otherwise it reports completion straight away. The view
 * calls NotifyAnimationCompleted, which raises AnimationCompleted.
 */
using System;
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.FiveOAK
{
	public class FiveOakPresentationModel : IFiveOakPresentationModel, IDisposable
	{
		public event Action AnimationRequested;
		public event Action AnimationCompleted;

		private const int REQUIRED_WIN_COORDS = 5;
		
		private IWinDataProvider winDataProvider;
		
		private IAudioSources audioSources;
		private IAudioClipModel audioModel;

		[Inject]
		public void Init(IWinDataProvider winDataProvider, IAudioSources audioSources, IAudioClipModel audioModel)
		{
			this.winDataProvider = winDataProvider;
			this.audioSources = audioSources;
			this.audioModel = audioModel;
		}

		public void NotifyAnimationCompleted()
		{
			AnimationCompleted?.Invoke();
		}

		public void RequestFiveOfAKind()
		{
			if (CheckIfIsEligible())
			{
				// The request event is raised before the sounds start.
				AnimationRequested?.Invoke();
				audioSources.SoundEffects.PlayOneShot(audioModel.GetAudioClip(FOAKSFX.FiveOfAKindSFX));
				audioSources.SoundEffects.PlayOneShot(audioModel.GetAudioClip(FOAKSFX.FOAKVoiceOver));
			}
			else
			{
				NotifyAnimationCompleted();
			}
		}

		/// <summary>
		/// Eligible if any win line has at least five symbols in a row; a line with WinsInARow 6
		/// qualifies, and no win lines means not eligible.
		/// </summary>
		private bool CheckIfIsEligible()
		{
			foreach (var winLine in winDataProvider.GetWinLines())
			{
				if (winLine.WinsInARow >= REQUIRED_WIN_COORDS)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Drops all subscribers so nothing outlives the container.
		/// </summary>
		public void Dispose()
		{
			AnimationRequested = null;
			AnimationCompleted = null;
		}
	}
}
