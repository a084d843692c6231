using Raltero.Slots.GameFeatures.Mystery.Model;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GameStates;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Mystery.Conditions
{/// <summary>
 /// Description: This condition will check if there is a mystery tile inside a stopped visible tile on the reels.
 /// 
 /// Usage: Can be used to execute actions only when there is a mistery tile on stopped visible tiles.
 /// </summary>
    [SPKCondition( "IsMysteryTileOnStoppedVisibleTiles", false )]
    [SPKParameter( "GameMode", typeof( GameModeEnum ) )]
    public class IsMysteryTileOnStoppedVisibleTilesCondition : ICondition
    {
        readonly GameModeEnum                  _gameModeEnum;
        readonly IMysteryRevealModel           _mysteryRevealModel;
        readonly IVisibleStoppedTilesModel     _visibleStoppedTilesModel;

        public IsMysteryTileOnStoppedVisibleTilesCondition(GameModeEnum gameModeEnum,
                                                           IMysteryRevealModel mysteryRevealModel,
                                                           IVisibleStoppedTilesModel visibleStoppedTilesModel)
        {
            _gameModeEnum              = gameModeEnum;
            _mysteryRevealModel        = mysteryRevealModel;
            _visibleStoppedTilesModel  = visibleStoppedTilesModel;
        }

        /// <summary>
        /// Returns true at the first visible stopped tile that the reveal model marks as mystery
        /// for this game mode; with zero reels, or no tiles, it returns false.
        /// </summary>
        public bool isMet()
        {
            for (var i = 0; i < _visibleStoppedTilesModel.GetNumReels(); i++)
                foreach (var visibleStoppedTile in _visibleStoppedTilesModel.GetTilesOnReel( i ))
                    if (_mysteryRevealModel.Contains( _gameModeEnum, i, visibleStoppedTile.Index ))
                        return true;
            return false;
        }
    }
}
