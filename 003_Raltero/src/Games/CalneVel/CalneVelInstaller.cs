/*
 * Registers the bingo state model and scripted bonus service as singletons, resolvable only
 * through their interfaces.
 */
using Games.CalneVel.ScriptedBonus;
using Zenject;

namespace Games.CalneVel
{
	public class CalneVelInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
			Container.BindInterfacesTo<BingoStateModel>().AsSingle();

			// internal dependencies
			Container.BindInterfacesTo<ScriptedBonusService>().AsSingle();
		}
	}
}
