/*
 * Zenject installer that binds GrandProgressionsService as a single instance under its own type
 * and interfaces, passing the two attribute-set ids set in the inspector as its first two string
 * arguments.
 */
using Raltero.Modules.Progressions;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Progressions
{
    public class GrandProgressionsInstaller : MonoInstaller<GrandProgressionsInstaller>
    {
        [SerializeField]
        private string _balanceRewardAttributeSet;
        [SerializeField]
        private string _machineRewardAttributeSet;

        
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<GrandProgressionsService>().AsSingle()
                .WithArguments(_balanceRewardAttributeSet, _machineRewardAttributeSet);
        }
    }
}
