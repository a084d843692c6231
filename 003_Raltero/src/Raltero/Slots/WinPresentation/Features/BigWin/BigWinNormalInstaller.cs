/*
 * Binds the given config instance, then one shared BigWinPresentationModel under every interface
 * it implements.
 */
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.BigWin
{
	public class BigWinNormalInstaller : Installer
	{
		private BigWinInstallerConfigVO config;

		public BigWinNormalInstaller(BigWinInstallerConfigVO config)
		{
			this.config = config;
		}

		public override void InstallBindings()
		{
			Container.Bind<IBigWinConfigModel>().FromInstance(config);
			// Because of AsSingle, the presentation model, the bridge and the ITickable all
			// resolve to one object, so ticks drive the same model the view uses.
			Container.BindInterfacesTo<BigWinPresentationModel>().AsSingle();
		}
	}
}
