using System.Linq;
using Raltero.Modules.Games;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.SPK_Classic777;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class Classic777Tests
    {
        /// <summary>The win presentation draws each payline the spin won on, and showing a line runs its fanfare (the tracer along it, a coin burst at its end of 3 coins a second or more by the win tier); lines not won stay undrawn.</summary>
        [Fact]
        public void A_winning_spin_draws_its_payline_with_the_fanfare()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "spk_classic777");
            var paylines = app.Resolve<IGameActivationModel>().GameInstance.transform.Find("Paylines");
            WinLineVO[] won = null;
            game.Resolve<SpinResultReceivedSignal>().Event += result => won = result.WinData.WinLines;
            bool Traced(string id) => paylines.Find(id).GetComponentsInChildren<LinearPathMover>(true).Any();

            Assert.True(GameLoad.SpinUntil(app, game, () => won?.Length > 0 && Traced(won[0].PaylineID)));
            var lost = Enumerable.Range(1, 5).Select(i => "Line " + i).Except(won.Select(w => w.PaylineID));
            Assert.All(lost, id => Assert.False(Traced(id), id + " did not win"));
            var end = paylines.Find(won[0].PaylineID).GetComponent<ShowVectorPaylines>().lines.Last();
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<UnityEngine.ParticleSystem>(), coins => coins.name.StartsWith("spk_classic777_coins")
                && (UnityEngine.Vector2)coins.transform.localPosition == (UnityEngine.Vector2)end && coins.emission.rate.constant >= 3);
        }
    }
}
