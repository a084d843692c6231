/*
 * A scene installer that runs AudioNormalInstaller and passes its own GameObject as the parent for
 * created audio sources.
 */
using Zenject;

namespace Raltero.Slots.Audio
{
    public class AudioInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Install<AudioNormalInstaller>(new object[] { gameObject });
        }
    }
}
