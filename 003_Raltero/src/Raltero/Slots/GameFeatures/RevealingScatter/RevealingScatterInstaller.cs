/*
 * Scene installer that gathers the revealing-scatter prefabs, timing VO and sound map from
 * inspector fields. InstallBindings packs them into a RevealingScatterConfigVO and installs
 * RevealingScatterNormalInstaller with it.
 */
using Raltero.Slots.Audio;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.RevealingScatter
{
	public class RevealingScatterInstaller : MonoInstaller
	{
		#region serialized variables
		[SerializeField]
		GameObject RevealingScatterGameObject;
		[SerializeField]
		GameObject ParticleBackground;
		[SerializeField]
		RevealingScatterVO RevealingScatterVO;
		[SerializeField]
		[EnumSFX(typeof(RevealingScatterSound))]
		AudioClipMap audioClips;
		#endregion serialized variables

		override public void InstallBindings()
		{
			// The object array becomes extra injection arguments, so the nested installer receives
			// this config.
			Container.Install<RevealingScatterNormalInstaller>(new object[] { new RevealingScatterConfigVO(
				RevealingScatterGameObject, ParticleBackground,
				RevealingScatterVO, audioClips) });
		}
	}
}
