/*
 * Registers the bonus game presentation model and the round model as singletons under their
 * interfaces, plus a GiftBonusGame factory.
 */
using Zenject;

namespace JackpotBoogie
{
	public class BonusGameInstaller : MonoInstaller<BonusGameInstaller>
	{
		public override void InstallBindings()
		{
			Container.BindInterfacesTo<BonusGamePM>().AsSingle();
			Container.BindFactory<GiftBonusGame, GiftBonusGame.Factory>();
			Container.BindInterfacesTo<BonusRoundModel>().AsSingle();
		}
	}
}
