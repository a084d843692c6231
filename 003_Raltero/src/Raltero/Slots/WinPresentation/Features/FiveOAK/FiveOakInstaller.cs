/*
 * Registers the five-of-a-kind sound map from the config, then binds FiveOakPresentationModel as
 * one shared instance under its interfaces only, so consumers resolve IFiveOakPresentationModel
 * rather than the class.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.FiveOAK
{
	public class FiveOakInstaller : Installer
	{
		private FiveOAKConfigVO config;

		public FiveOakInstaller(FiveOAKConfigVO config)
		{
			this.config = config;
		}

		public override void InstallBindings()
		{
			AudioMapUtils.InstallAudio(Container, config.sound.GetValues<FOAKSFX>());
			BindFiveOfAKind();
		}

		public void BindFiveOfAKind()
		{
			Container.BindInterfacesTo<FiveOakPresentationModel>().AsSingle();
		}
	}
}
