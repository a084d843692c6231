/*
 * Binds one WinTiersModel, built right here from the given config, so an invalid config throws
 * during installation. It also binds the animator-based presenter under its interfaces and its own
 * type.
 */
using Zenject;

namespace Raltero.Slots.WinTiersSystem
{
    public class WinTierAnimatorInstaller : Installer
    {
        private WinTiersConfigVo _winTiersConfigVo;

        public WinTierAnimatorInstaller(WinTiersConfigVo winTiersConfigVo)
        {
            _winTiersConfigVo = winTiersConfigVo;
        }
        
        public override void InstallBindings()
        {
            WinTiersModel winTiersModel = new WinTiersModel(_winTiersConfigVo);
            Container.Bind<WinTiersModel>().FromInstance(winTiersModel).AsSingle();
            
            Container.BindInterfacesAndSelfTo<WinTierAnimatorPresenter>().AsSingle();
        }
    }
}
