/*
 * Binds DeepLinkService as one shared instance behind each interface it implements.
 */
using Zenject;

namespace Raltero.Services.DeepLinks
{
	public class DeepLinkServiceInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
			Container.BindInterfacesTo<DeepLinkService>().AsSingle();
		}
	}
}
