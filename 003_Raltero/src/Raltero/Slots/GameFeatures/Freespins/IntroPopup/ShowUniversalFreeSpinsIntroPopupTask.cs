/*
 * Sequence task that spawns the free-spins intro popup, fills it with the spin count and
 * multiplier from the model's game-specific values, and finishes when the popup calls back.
 * Execute reads the values and instantiates the configured prefab inactive. It then wires
 * CompletedCallback, sets Freespins, Multiplier and Time, optionally swaps the music, and
 * activates the object. NotifyCompleted unhooks itself and raises Completed, while Dispose unhooks
 * if a popup was created.
 */
using System;
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using Zenject;
using UnityEngine;
using Raltero.Slots.Sequences;
using Raltero.Slots.Keypad.Freespins.Multiplier;

namespace Raltero.Slots.GameFeatures.Freespins.IntroPopup
{
	[SPKTask("ShowFreeSpinsIntroPopup")]
	public class ShowUniversalFreeSpinsIntroPopupTask : ITask, IDisposable
	{
		private IInstantiator _instantiator;
		private FreeSpinsTransitionsConfigVO _freeSpinsTransitionsConfigVo;
		private IFreeSpinsModel _freeSpinsModel;
		private IAudioSources _audioSources;
		private bool _audioOnlyFromAnimation;

		[Inject]
		public void Init(
			IInstantiator instantiator,
			FreeSpinsTransitionsConfigVO freeSpinsTransitionsConfigVo,
			IFreeSpinsModel freeSpinsModel,
			IAudioSources audioSources,
			[Inject(Id = "AudioOnlyFromAnimation")] bool audioOnlyFromAnimation)
		{
			_instantiator = instantiator;
			_freeSpinsTransitionsConfigVo = freeSpinsTransitionsConfigVo;
			_freeSpinsModel = freeSpinsModel;
			_audioSources = audioSources;
			_audioOnlyFromAnimation = audioOnlyFromAnimation;
		}

		public event Action<ITask> Completed;

		UniversalFreeSpinsIntroPopup _universalFreeSpinsRewardedPopupGo;

		public void Execute()
		{
			var freespins = _freeSpinsModel.GameSpecificValues[FreespinsValues.freespins.ToString()];
			// Starts as a boxed 0, not null, so when the multiplier key is absent the popup's
			// Multiplier is still set, to 0.
			object rsMultiplier = 0;
			if (_freeSpinsModel.GameSpecificValues.ContainsKey(FreespinsMultiplierValues.multiplier.ToString()))
			{
				rsMultiplier = _freeSpinsModel.GameSpecificValues[FreespinsMultiplierValues.multiplier.ToString()];
			}
			// Throws only when both are null, which with the 0 default can happen only if the
			// multiplier key exists and holds null.
			if (freespins == null && rsMultiplier == null)
			{
				throw new ArgumentException(
					"[ShowFreeSpinsAwardedPopup] No free spins values. Probably running the task at the wrong moment.");
			}

			var gameObject = _instantiator.InstantiatePrefab(_freeSpinsTransitionsConfigVo.freeSpinsIntroPrefab);
			// Kept inactive while it is configured and activated at the end, so the popup's enable
			// and start callbacks see the values set in between.
			gameObject.SetActive(false);
			_universalFreeSpinsRewardedPopupGo = gameObject.GetComponent<UniversalFreeSpinsIntroPopup>();
			_universalFreeSpinsRewardedPopupGo.CompletedCallback += NotifyCompleted;
			// Convert.ToInt32 returns 0 for a null object.
			_universalFreeSpinsRewardedPopupGo.Freespins = Convert.ToInt32(freespins);
			
			if(rsMultiplier != null)
				_universalFreeSpinsRewardedPopupGo.Multiplier = Convert.ToInt32(rsMultiplier);
			_universalFreeSpinsRewardedPopupGo.Time = _freeSpinsTransitionsConfigVo.freeSpinsIntroTime;

			// When audio is driven by the animation, the music track is left untouched.
			if (!_audioOnlyFromAnimation)
			{
				_audioSources.Music.Stop();
				_audioSources.Music.PlayOneShot(_freeSpinsTransitionsConfigVo.freeSpinsPopupIntroMusic);
			}
			gameObject.SetActive(true);
		}

		public void NotifyCompleted()
		{
			_universalFreeSpinsRewardedPopupGo.CompletedCallback -= NotifyCompleted;
			// Completed is invoked without a null check, so the task runner must subscribe before
			// the popup finishes.
			Completed.Invoke(this);
		}

		public void Dispose()
		{
			if (_universalFreeSpinsRewardedPopupGo != null)
			{
				_universalFreeSpinsRewardedPopupGo.CompletedCallback -= NotifyCompleted;
			}
		}
	}
}
