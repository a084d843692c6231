/*
 * Binds one shared VibrationManagerService to its interfaces and passes the inspector-set
 * preference key to its constructor.
 */
using Zenject;

namespace Frame.VibrationManager
{
    public class VibrationManagerInstaller : MonoInstaller
    {
        [UnityEngine.SerializeField] private string _preferenceKey;
        
        public override void InstallBindings()
        {
            Container.BindInterfacesTo<VibrationManagerService>()
                .AsSingle()
                .WithArguments(_preferenceKey);
        }
    }
}
