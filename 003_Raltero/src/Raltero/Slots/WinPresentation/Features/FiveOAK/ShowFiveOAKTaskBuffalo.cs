/*
 * Sequence task registered as "ShowFiveOAKBuffaloTask". It plays the five-of-a-kind voice-over and
 * effect, spawns the configured popup prefab with its animator's BoolBuffalo flag set, and
 * completes when the popup reports completion. While it runs, win-sequence skip events are
 * forwarded to the popup.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.FiveOAK
{
	[Raltero.Slots.GameStates.SerializableConfig.SPKTask("ShowFiveOAKBuffaloTask")]
	public class ShowFiveOAKTaskBuffalo : AbstractTask
	{
		private IInstantiator _instatiator;
		private IAudioSources _audioSources;
		private IAudioClipModel _audioClipModel;
		private FiveOAKConfigVO _fiveOakConfigVo;
		private IWinSequenceModel _winSequenceModel;
		
		private FiveOAKPopupView _popupView;
		
		[Inject]
		public void Init(IInstantiator instantiator, IAudioClipModel audioClipModel, IAudioSources audioSources, FiveOAKConfigVO fiveOakConfigVo, IWinSequenceModel winSequenceModel)
		{
			_instatiator = instantiator;
			_audioSources = audioSources;
			_audioClipModel = audioClipModel;
			_fiveOakConfigVo = fiveOakConfigVo;
			_winSequenceModel = winSequenceModel;
		}
		
		public override void Execute()
		{
			_audioSources.SoundEffects.PlayOneShot(_audioClipModel.GetAudioClip(FOAKSFX.FOAKVoiceOver));
			_audioSources.SoundEffects.PlayOneShot(_audioClipModel.GetAudioClip(FOAKSFX.FiveOfAKindSFX));
			// The Animator must sit on the same object as FiveOAKPopupView, because GetComponent
			// is used on the popup.
			_popupView = _instatiator.InstantiatePrefabForComponent<FiveOAKPopupView>(_fiveOakConfigVo.prefab);
			_popupView.GetComponent<Animator>().SetBool("BoolBuffalo", true);
			_popupView.OnComplete += OnComplete;
			_winSequenceModel.SkipEvent += Skip;
		}

		/// <summary>
		/// Clears the popup and unsubscribes before Complete, so a later skip event does not reach
		/// this task.
		/// </summary>
		private void OnComplete()
		{
			_popupView = null;
			_winSequenceModel.SkipEvent -= Skip;
			Complete();
		}

		/// <summary>
		/// The skip behaviour argument is ignored; a skip arriving after completion finds no popup
		/// and does nothing.
		/// </summary>
		private void Skip(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
		{
			if (_popupView != null)
			{
				_popupView.Skip();
			}
		}
	}
}
