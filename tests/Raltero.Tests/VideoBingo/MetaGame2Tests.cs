/*
 * Drives two meta game themes through a booted app harness. Each test opens a theme, waits for its
 * model to receive the server state, performs the action that completes a level or puzzle, then
 * checks the token balance and the saved progress. A fresh harness is made for each test, because
 * xUnit builds a new class instance per fact, and Dispose releases it. Every wait goes through
 * RunUntil with a timeout, so asynchronous server replies are awaited rather than assumed.
 */
using System;
using System.Linq;
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.meta.collection1;
using com.norvedor.videobingo.meta.hiddenobject;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.VideoBingo
{
    /// <summary>The hidden object and collection themes: a round's collectables open their level, its completion pays.</summary>
    public sealed class MetaGame2Tests : IDisposable
    {
        private readonly AppHarness _app = MetaGameTests.Boot();

        public void Dispose()
        {
            _app.Dispose();
        }

        [Fact]
        public void HiddenObjectLevelUnlockedByCollectablesPaysItsAwardsWhenAllObjectsAreFound()
        {
            // The model is filled only once the server state arrives, so the wait on resultVO must
            // come before any read of it.
            var meta = MetaGameTests.OpenMeta(_app, "hiddenobject_tlc", 2);
            var model = meta.Resolve<MetaHiddenObjectModel>();
            Assert.True(_app.App.RunUntil(() => model.resultVO != null, "the level's state", 10));
            // Level 1 is already unlocked while the collectible count at index 1 reads zero.
            Assert.Equal("unlocked", model.resultVO.metaGameWins.levelStatus[1]);
            Assert.Equal(0, model.resultVO.GetCollectibles()[1]);

            // Every object found (as its click adds it), then the decoration picked completes the level.
            foreach (var obj in model.engineConfig.nodes[0].objects) model.AddRevealedObject(new RevealedObject(obj.id));
            // The balance is read after all objects are found, so the difference measures only
            // what completing the level pays.
            long before = MetaGameTests.Tokens(_app);
            // The arguments line up with the saved choice: OptionsVO(1, 2) is later read back as
            // options[1] == 2.
            meta.Resolve<OnSelectDecorativeOption>().Dispatch(new OptionsVO(1, 2));
            // The current level moving to 2 marks the end of the completion round trip, yet level
            // 2 itself stays locked.
            Assert.True(_app.App.RunUntil(() => model.currentLevel == 2, "the next level", 10));
            // Completion is expected to pay exactly 700 tokens in total, summed here from three
            // awards.
            Assert.Equal(before + 600 + 50 + 50, MetaGameTests.Tokens(_app));
            Assert.Equal("locked", model.resultVO.metaGameWins.levelStatus[2]);
            Assert.Equal(2, model.resultVO.metaGameWins.saveData.options[1]);
        }

        [Fact]
        public void CollectionPuzzleBoughtWithCollectablesPaysItsAwardWhenSolved()
        {
            var meta = MetaGameTests.OpenMeta(_app, "collection_tlc", 2);
            var model = meta.Resolve<MetagameCollection1Model>();
            Assert.True(_app.App.RunUntil(() => model.resultVO != null, "the puzzles' state", 10));
            // The first puzzle starts in progress, and the collectible count reads zero.
            Assert.Equal(ENTRY_STATUS.InProgress, model.puzzleSetData.puzzlesData[0].status);
            Assert.Equal(0, model.resultVO.GetCollectibles()[1]);

            long before = MetaGameTests.Tokens(_app);
            // The completion signal carries no arguments and acts on the current puzzle.
            meta.Resolve<MetaNodeCompletionSignal>().Dispatch();
            // A nonzero tokensEarned serves as the sign that the server answered the completion.
            Assert.True(_app.App.RunUntil(() => model.resultVO.metaGameWins.tokensEarned > 0, "the solved puzzle", 10));
            Assert.Equal(before + 700, MetaGameTests.Tokens(_app));
            Assert.Equal(ENTRY_STATUS.Completed, model.puzzleSetData.puzzlesData[0].status);
            // Solving puzzle 0 unlocks puzzle 1, unlike the hidden object theme, where the next
            // level stays locked.
            Assert.Equal(ENTRY_STATUS.Unlocked, model.puzzleSetData.puzzlesData[1].status);
        }
    }
}
