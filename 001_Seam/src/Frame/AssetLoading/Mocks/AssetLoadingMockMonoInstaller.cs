/*
 * An empty Zenject MonoInstaller with an Inspector-editable list of bundle names; it binds
 * nothing.
 */
using System.Collections.Generic;
using Zenject;

namespace Frame.AssetLoading.Mocks
{
    public class AssetLoadingMockMonoInstaller : MonoInstaller
    {
        public List<string> LoadedBundles;

        public override void InstallBindings()
        {
        }
    }
}
