/*
 * Serializable bundle of the revealing-scatter settings: the scatter prefab, the particle
 * background prefab, the timing VO and the sound clip map. RevealingScatterInstaller fills it from
 * its inspector fields and passes it on as an install argument.
 */
using System;
using Raltero.Slots.Audio;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.RevealingScatter
{
	[Serializable]
	public class RevealingScatterConfigVO
	{
		[SerializeField]
		public GameObject RevealingScatterGameObject;
		[SerializeField]
		public GameObject ParticleBackground;
		[SerializeField]
		public RevealingScatterVO RevealingScatterVO;
		[SerializeField]
		[EnumSFX(typeof(RevealingScatterSound))]
		public AudioClipMap audioClips;

		/// <summary>
		/// The constructor lets code build the bundle directly, while the same public fields still
		/// serialize for the inspector.
		/// </summary>
		public RevealingScatterConfigVO(GameObject revealingScatterGameObject, GameObject particleBackground,
									RevealingScatterVO revealingScatterVo,
									AudioClipMap audioClips)
		{
			RevealingScatterGameObject = revealingScatterGameObject;
			ParticleBackground = particleBackground;
			RevealingScatterVO = revealingScatterVo;
			this.audioClips = audioClips;
		}
	}
}
