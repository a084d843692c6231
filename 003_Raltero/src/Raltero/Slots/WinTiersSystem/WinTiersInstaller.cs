/*
 * Binds WinTiersModel, built with the config as a constructor argument, and WinTiersPresentation,
 * each as a single instance under its interfaces and its own type. The model's IDisposable binding
 * lets the container dispose it.
 */
using Zenject;

namespace Raltero.Slots.WinTiersSystem
{
    public class WinTiersInstaller : Installer
    {
        private WinTiersConfigVo _winTiersConfigVo;

        public WinTiersInstaller(WinTiersConfigVo winTiersConfigVo)
        {
            _winTiersConfigVo = winTiersConfigVo;
        }

        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<WinTiersModel>().AsSingle().WithArguments(_winTiersConfigVo);
            Container.BindInterfacesAndSelfTo<WinTiersPresentation>().AsSingle();
        }
    }
}
