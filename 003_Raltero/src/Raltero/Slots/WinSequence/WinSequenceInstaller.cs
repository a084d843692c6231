/*
 * Binds one shared WinSequenceModel under all its interfaces and exposes its start and complete
 * methods as StartWinSequence and CompleteWinSequence delegates.
 */
using Zenject;

namespace Raltero.Slots.WinSequence
{
    public class WinSequenceInstaller : Installer
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesTo<WinSequenceModel>().AsSingle();
            Container.Bind<StartWinSequence>().FromResolveGetter<IWinSequenceModel>((m) => new StartWinSequence(m.StartWinSequence));
            Container.Bind<CompleteWinSequence>().FromResolveGetter<IWinSequenceModel>((m) => new CompleteWinSequence(m.CompleteWinSequence));
        }
    }
}
