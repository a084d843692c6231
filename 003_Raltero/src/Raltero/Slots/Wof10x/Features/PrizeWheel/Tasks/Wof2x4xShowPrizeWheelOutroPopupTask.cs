/*
 * Spawns the outro popup prefab to show the prize wheel's total win and completes only when the
 * popup calls back. The popup tier comes from the tiers config, using the total win and the
 * current total bet. Unless the audio-only-from-animation flag is set, it also stops the current
 * music and plays the configured outro music once.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.GameFeatures.Freespins.OutroPopup;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;
using Zenject;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Tasks
{
	[SPKTask("Wof10xShowPrizeWheelOutroPopup")]
	public class Wof2x4xShowPrizeWheelOutroPopupTask : AbstractTask
	{
		private IInstantiator _instantiator;
		private FreeSpinsTransitionsConfigVO _transitionsConfigVo;
		private IBetModel _betModel;
		private Wof2x4xIPrizeWheelModel _prizeWheelModel;
		private IAudioSources _audioSources;
		private bool _audioOnlyFromAnimation;

		public Wof2x4xShowPrizeWheelOutroPopupTask(
			IInstantiator instatiator,
			FreeSpinsTransitionsConfigVO transitionsConfigVo,
			IBetModel betModel,
			Wof2x4xIPrizeWheelModel prizeWheelModel, 
			IAudioSources audioSources,
			[Inject(Id = "AudioOnlyFromAnimation")] bool audioOnlyFromAnimation)
		{
			_instantiator = instatiator;
			_transitionsConfigVo = transitionsConfigVo;
			_betModel = betModel;
			_prizeWheelModel = prizeWheelModel;
			_audioSources = audioSources;
			_audioOnlyFromAnimation = audioOnlyFromAnimation;
		}

		public override void Execute()
		{
			var popup = _instantiator.InstantiatePrefab(_transitionsConfigVo.FreeSpinsOutroPrefab).GetComponent<UniversalFreeSpinsOutroPopup>();
			// Completion is handed to the popup, so the task stays open until the popup finishes.
			// The callback and values are set before the popup is activated.
			popup.CompletedCallback = Complete;
			popup.TierIndex = _transitionsConfigVo.FreeSpinsOutroTiersConfig.GetTierBasedOnWinDividedByBet(_betModel.CurrentTotalBet, _prizeWheelModel.TotalWin);
			popup.Seconds = _transitionsConfigVo.FreeSpinsOutroTime;
			popup.WinAmount = _prizeWheelModel.TotalWin;
			popup.gameObject.SetActive(true);

			// With the flag set the method returns here and leaves the current music playing.
			if (_audioOnlyFromAnimation)
			{
				return;
			}
			
			_audioSources.Music.Stop();
			_audioSources.Music.PlayOneShot(_transitionsConfigVo.freeSpinsPopupOutroMusic);
		}
	}
}
