/*
 * Zenject installer that binds the given Scatter Bucks config instance and a single shared
 * ScatterBucksModel behind IScatterBucksModel; the config binding is what fills that model's
 * ScatterBucksConfigVO constructor parameter.
 */
using Raltero.Slots.WinPresentation.Features.ScatterBucks.Model;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.ScatterBucks.Installers
{
    public class ScatterBucksInstaller : Installer
    {
        private readonly ScatterBucksConfigVO _scatterBucksConfigVO;
        
        public ScatterBucksInstaller(ScatterBucksConfigVO scatterBucksConfigVO)
        {
            _scatterBucksConfigVO = scatterBucksConfigVO;
        }

        public override void InstallBindings()
        {
            Container.Bind<ScatterBucksConfigVO>().FromInstance(_scatterBucksConfigVO);
            Container.Bind<IScatterBucksModel>().To<ScatterBucksModel>().AsSingle();
        }
    }
}
