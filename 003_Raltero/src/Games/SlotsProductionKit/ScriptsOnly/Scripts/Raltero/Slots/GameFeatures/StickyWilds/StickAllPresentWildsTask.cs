/*
 * Task that makes each visible stopped wild symbol sticky. For every coordinate showing the
 * configured symbol id, it instantiates the configured prefab, moves it to that tile's world
 * position and stores it in the sticky wilds model. It then completes synchronously.
 */
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using UnityEngine;
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.StickyWilds
{
    [global::Raltero.Slots.GameStates.SerializableConfig.SPKTask("StickAllPresentWilds")]
    public class StickAllPresentWildsTask : AbstractTask
    {
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private StickyWildsConfig _stickyWildsConfig;
        private IStickyWildsModel _stickyWildsModel;
        private IInstantiator _instantiator;
        private ITilesGridInfoModel _tilesGridInfoModel;

        public StickAllPresentWildsTask(IVisibleStoppedTilesModel visibleStoppedTilesModel, 
            StickyWildsConfig stickyWildsConfig, 
            IStickyWildsModel stickyWildsModel, 
            IInstantiator instantiator, 
            ITilesGridInfoModel tilesGridInfoModel)
        {
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _stickyWildsConfig = stickyWildsConfig;
            _stickyWildsModel = stickyWildsModel;
            _instantiator = instantiator;
            _tilesGridInfoModel = tilesGridInfoModel;
        }

        public override void Execute()
        {
            var stoppedWildsCoords = _visibleStoppedTilesModel.GetCoordsForTilesWithSymbolID(_stickyWildsConfig.symbolId);

            foreach (var coord in stoppedWildsCoords)
            {
                // Coordinates that already hold a sticky are skipped. Repeated runs across spins
                // then add only new wilds and never hit the duplicate-key throw in SaveStickyWild.
                if (!_stickyWildsModel.ContainsWildAt(coord))
                {
                    // Creating it through Zenject's IInstantiator injects the prefab's components
                    // as part of instantiation.
                    var wild = _instantiator.InstantiatePrefab(_stickyWildsConfig.stickyWildPrefab);
                    Vector2 worldPosiiton = _tilesGridInfoModel.GetTileWorldPosition(coord);
                    wild.transform.position = worldPosiiton;

                    _stickyWildsModel.SaveStickyWild(coord, wild);
                }
            }

            Complete();
        }
    }
}
