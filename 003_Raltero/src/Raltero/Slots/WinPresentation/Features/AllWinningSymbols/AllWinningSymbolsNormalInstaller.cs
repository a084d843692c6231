/*
 * Binds the all-winning-symbols presentation model as one shared instance under its interfaces and
 * itself, and exposes its show and abort entry points as delegate-typed bindings. It also
 * registers the voice-over provider and the SFX clips taken from the config it was constructed
 * with.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.AllWinningSymbols
{
	public class AllWinningSymbolsNormalInstaller : Installer
	{
		private AllWinningSymbolsConfigVO config;

		public AllWinningSymbolsNormalInstaller(AllWinningSymbolsConfigVO configVo)
		{
			config = configVo;
		}

		public override void InstallBindings()
		{
			Container.BindInterfacesAndSelfTo<AllWinningSymbolsPM>().AsSingle();

			// Both delegates resolve the same single AllWinningSymbolsPM, so showing and aborting
			// act on one shared timer and one shared set of animation counters.
			Container.Bind<ShowAllWinningSymbols>()
				.FromResolveGetter<AllWinningSymbolsPM>(pm => new ShowAllWinningSymbols(pm.ShowSequence));

			Container.Bind<AbortAllWinningSymbolsPresentation>()
				.FromResolveGetter<AllWinningSymbolsPM>(pm =>
					new AbortAllWinningSymbolsPresentation(pm.Abort)
				);
			
			InstallSFX();
		}

		private void InstallSFX()
		{
			// Bound under the "AllWin" id, so only injections that ask for that id receive this
			// provider.
			Container.Bind<RandomAudioClipProvider>().WithId("AllWin").FromInstance(config.VoiceOverSounds);
			
			AudioMapUtils.InstallAudio(Container, config.sfx.GetValues<AllWinningSymbolsSFX>());
		}
	}
}
