/*
 * Drives the revealing-scatter feature from a forced free-spins result that awards 10 spins with
 * multiplier 3, after enabling the scatters in the win module config. The test stands in for the
 * scatter views, so it must report ScattersInPosition before the reveals and ScattersCompleted
 * after them for the show task to complete.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Xunit;

namespace Raltero.Tests.SlotFeatures
{
    public class RevealingScatterTests
    {
        [Fact]
        public void The_three_revealed_scatters_split_the_awarded_free_spins_and_show_the_multiplier()
        {
            const string win = "Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers.WinModuleInstaller";
            using var g = new FeatureGame(c => FeatureGame.Set(c, win, "HasRevealingScatters", true));
            g.SpinForced(FeatureGame.Session(FeatureGame.Result("BASEGAME", "FREESPINS",
                new JObject { ["freespins"] = 10, ["freespinsRemaining"] = 10, ["runningTotalWin"] = 0L, ["multiplier"] = 3 })));

            var scatters = g.Container.Resolve<RevealingScatterContainerPM>();
            var revealed = new List<ScatterInfo>();
            scatters.RevealScatter += (reel, info) => revealed.Add(info);
            var task = g.Container.Instantiate<ShowRevealingScatterTask>();
            bool done = false;
            task.Completed += _ => done = true;
            task.Execute();
            scatters.ScattersInPosition(); // the scatter views report they arrived
            // This result yields three reveals: the spin awards together make up the 10 free
            // spins, and one reveal carries the multiplier.
            g.RunUntil(() => revealed.Count == 3);
            scatters.ScattersCompleted();

            Assert.True(done);
            Assert.Equal(10, revealed.Where(s => s.AwardType == ScatterAwardType.Spins).Sum(s => s.AwardAmount));
            Assert.Equal(new[] { 3 }, revealed.Where(s => s.AwardType == ScatterAwardType.Multipler).Select(s => s.AwardAmount));
        }
    }
}
