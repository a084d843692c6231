using Raltero.Slots.WinPresentation.Features.WinLines.LinkedTiles;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    /// <summary>
    /// Serializable tile highlight settings handed from the game's win module to TileHighlightInstaller.
    /// </summary>
    [global::System.Serializable]
    public class TileHighlightConfigVo
    {
    }

    /// <summary>
    /// Binds one highlight presenter and the linked tiles it animates; the scene's TileHighlightView
    /// registers itself with that presenter on injection.
    /// </summary>
    public class TileHighlightInstaller : Installer
    {
        private TileHighlightConfigVo config;

        public TileHighlightInstaller(TileHighlightConfigVo config)
        {
            this.config = config;
        }

        public override void InstallBindings()
        {
            Container.Bind<TileHighlightConfigVo>().FromInstance(config);
            Container.Bind<ITileHighlightPresenter>().To<TileHighlightPresenter>().AsSingle();
            Container.Bind<ILinkedTilesModel>().To<LinkedTilesModel>().AsSingle();
        }
    }
}
