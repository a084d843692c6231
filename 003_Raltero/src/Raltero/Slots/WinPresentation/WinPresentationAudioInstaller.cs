/*
 * A plain Zenject installer that receives the configured WinAudioId list and binds a single
 * WinAudioController built from it.
 */
using System.Collections.Generic;
using Zenject;

namespace Raltero.Slots.WinPresentation
{
    public class WinPresentationAudioInstaller : Installer
    {
        private readonly List<WinAudioId> winSFX;
        public WinPresentationAudioInstaller(List<WinAudioId> winSfx)
        {
            winSFX = winSfx;
        }

        public override void InstallBindings()
        {
            InstallWinAudio();
        }

        public void InstallWinAudio()
        {
            // WithArguments passes the list to the WinAudioController constructor. NonLazy builds
            // the controller during install, so a duplicate Id throws at that point.
            Container.Bind<WinAudioController>().ToSelf().AsSingle().WithArguments(new object[] { winSFX }).NonLazy();
        }
    }
}
