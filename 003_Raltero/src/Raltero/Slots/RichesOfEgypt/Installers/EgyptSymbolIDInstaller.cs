/*
 * Binds ISymbolIDProvider to EgyptSymbolIDProvider as a single shared instance, so every consumer
 * injected with the interface receives the same provider.
 */
using Raltero.Slots.RichesOfEgypt.Symbols;
using Raltero.Slots.Symbols;
using Zenject;

namespace Raltero.Slots.RichesOfEgypt.Installers
{
    public class EgyptSymbolIDInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<ISymbolIDProvider>().To<EgyptSymbolIDProvider>()
                .AsSingle();
        }
    }
}
