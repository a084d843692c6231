/*
 * Scene installer that binds the fanfare logic as a single instance. It also binds the win message
 * presenter to the WinMessageClassic777 found in the scene at install time.
 */
using Raltero.Slots.WinPresentation.Features.WinLines;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.SPK_Classic777
{
    public class ShowFanfareMono : MonoInstaller
	{
        public override void InstallBindings()
        {
            Container.Bind<IClassic777FanFare>().To<Classic777FanFare>().AsSingle();
            WinMessageClassic777 winpresentator = GameObject.FindObjectOfType<WinMessageClassic777>();
            Container.Bind<IWinMessagePresenter>().FromInstance(winpresentator).AsSingle();
        }
    }
}
