/*
 * Zenject installer for the Classic777 configuration. It binds the fanfare logic and the payline
 * highlight presenter as one shared instance each.
 */
using Raltero.Slots.Installers;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Raltero.Slots.WinPresentation.Features.WinLines;

namespace Raltero.Slots.SPK_Classic777
{
	[RequiredInstaller]
	[SPKConfigurationInstallerName("Classic777 Features")]
	public class Classic777Installer : SPKConfigurationInstaller
	{
		public override void InstallBindings()
		{
			Container.Bind<IClassic777FanFare>().To<Classic777FanFare>().AsSingle();
			Container.Bind<IPaylinesHighlightPresenter>().To<PaylinesHighlightPresenter>().AsSingle();
		}
	}
}
