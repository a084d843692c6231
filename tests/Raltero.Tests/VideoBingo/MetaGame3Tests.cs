using System;
using System.Linq;
using com.norvedor.videobingo.meta.diceBoard;
using com.norvedor.videobingo.meta.plotFill;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.VideoBingo
{
    /// <summary>The dice board and plot fill themes: a round's collectables buy their moves, a move pays what it lands on.</summary>
    public sealed class MetaGame3Tests : IDisposable
    {
        private readonly AppHarness _app = MetaGameTests.Boot();

        public void Dispose()
        {
            _app.Dispose();
        }

        [Fact]
        public void DiceBoardRollBoughtByCollectablesMovesByTheDieAndPaysTheTileItLandsOn()
        {
            var meta = MetaGameTests.OpenMeta(_app, "diceboard_tlc", 3);
            var model = meta.Resolve<MetaDiceBoardModel>();
            Assert.True(_app.App.RunUntil(() => model.resultVO != null, "the board's state", 10));
            Assert.Equal(1, model.currentLevel);
            // Level 1's roll costs one collectable: three rolls.
            Assert.Equal(3, model.currentDiceState.rollCount);
            Assert.Equal(0, model.resultVO.GetCollectibles()[1]);

            // The die tapped (as the roll view does): from the start tile by the die's number, the tile's awards paid.
            long before = MetaGameTests.Tokens(_app);
            meta.Resolve<OnTapDiceSignal>().Dispatch(true);
            Assert.True(_app.App.RunUntil(() => model.currentDiceResult != null, "the roll", 10));
            var roll = model.currentDiceResult;
            Assert.InRange(roll.diceNumber, 1, 6);
            Assert.Equal((1, 1 + roll.diceNumber), (roll.fromPosition, roll.toPosition));
            Assert.Equal(before + roll.tokenAwards.Values.Sum(), MetaGameTests.Tokens(_app));
            Assert.Equal(roll.GetAwardType() == E_META_TILE_AWARD_TYPE.DICE ? 3 : 2, model.currentDiceState.rollCount);

            // The acknowledgement (as the board sends it) rolls nothing and answers where the player stands.
            model.isAckCall = true;
            meta.Resolve<OnTapDiceACKSignal>().Dispatch(true);
            Assert.True(_app.App.RunUntil(() => model.startPositionFromACK == roll.toPosition, "the acknowledgement", 10));
            Assert.Equal(before + roll.tokenAwards.Values.Sum(), MetaGameTests.Tokens(_app));
        }

        [Fact]
        public void PlotFillSowingSpendsTheLevelsCollectablesAndItsCropsFillTheBaskets()
        {
            var meta = MetaGameTests.OpenMeta(_app, "plotfill_tlc", 2);
            var model = meta.Resolve<MetaPlotFillModel>();
            Assert.True(_app.App.RunUntil(() => model.resultVO != null, "the level's state", 10));
            Assert.Equal((1, 3), (model.currentLevel, model.currentPlotCount));
            Assert.Equal(2, model.resultVO.GetCollectibles()[1]);

            // The tap to sow (as the tap panel sends it): level 1's two collectables sow its three plots.
            long before = MetaGameTests.Tokens(_app);
            meta.Resolve<OnTapPanelClickedSignal>().Dispatch(true);
            Assert.True(_app.App.RunUntil(() => model.currentPlotResult != null, "the sowing", 10));
            Assert.Equal(3, model.currentPlotTypes.Count);
            Assert.Equal(0, model.resultVO.GetCollectibles()[1]);
            Assert.Equal(3, model.currentLevelInfoState.itemState.Values.Sum(b => b.itemsCollected));
            // Three crops in two baskets of two fill one: its award is paid, with any crop beyond it.
            Assert.Contains("BUCKET", model.currentPlotResult.tokenAwards.Keys);
            Assert.Equal(before + model.currentPlotResult.tokenAwards.Values.Sum(), MetaGameTests.Tokens(_app));
        }
    }
}
