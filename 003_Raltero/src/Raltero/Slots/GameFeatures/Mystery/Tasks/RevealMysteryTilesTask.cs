/*
 * Sequence task registered as "RevealMysteryTiles": it forwards Complete to the decorator's
 * Reveal, so the sequence waits until the decorator reports that every reveal it started has
 * finished.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Mystery.Decorator;
using Raltero.Slots.GameFeatures.Mystery.Tasks.MainHandle;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Spin;
using Raltero.Slots.Symbols;
using Raltero.Slots.Tiles;
using Zenject;

namespace Raltero.Slots.GameFeatures.Mystery.Tasks
{
    [SPKTask("RevealMysteryTiles")]
    public class RevealMysteryTilesTask : AbstractTask
    {
        public RevealMysteryTilesTask(IMysteryTileDecorator mysteryTileDecorator)
        {
            _mysteryTileDecorator = mysteryTileDecorator;
        }
        
        public override void Execute()
        {
            _mysteryTileDecorator.Reveal(Complete);
        }

        private readonly IMysteryTileDecorator _mysteryTileDecorator;
        private int numVisibleMysteryTiles;
    }
}
