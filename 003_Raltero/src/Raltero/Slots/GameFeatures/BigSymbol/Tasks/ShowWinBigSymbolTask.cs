/*
 * Sequence task registered as "ShowWinBigSymbol": it hands Complete to the decorator's big mirror
 * win call, so the task ends only when the decorator calls back.
 */
using Raltero.Slots.GameFeatures.Mystery.Decorator;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.BigSymbol.Tasks
{
    [SPKTask("ShowWinBigSymbol")]
    public class ShowWinBigSymbolTask : AbstractTask
    {
        public ShowWinBigSymbolTask(IMysteryTileDecorator mysteryTileDecorator)
        {
            _mysteryTileDecorator = mysteryTileDecorator;
        }

        public override void Execute()
        {
            _mysteryTileDecorator.ShowBigMirrorWins(Complete);
        }

        private readonly IMysteryTileDecorator _mysteryTileDecorator;
    }
}
