/*
 * Serializable holder that pairs a random voice-over clip provider with an enum-keyed SFX map, so
 * both can be set in the inspector or passed through the constructor to the installer.
 */
using System;
using Raltero.Slots.Audio;

namespace Raltero.Slots.WinPresentation.Features.AllWinningSymbols
{
	[Serializable]
	public class AllWinningSymbolsConfigVO
	{
		[UnityEngine.SerializeField] public RandomAudioClipProvider VoiceOverSounds;

		[UnityEngine.SerializeField, EnumSFX(typeof(AllWinningSymbolsSFX))] public AudioClipMap sfx;

		public AllWinningSymbolsConfigVO(RandomAudioClipProvider voiceOverSounds, AudioClipMap sfx)
		{
			VoiceOverSounds = voiceOverSounds;
			this.sfx = sfx;
		}
	}
}
