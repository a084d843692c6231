using System.Linq;
using Diamond.Minigame;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService;
using Raltero.Tests.App;
using TMPro;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class DiamondTests
    {
        /// <summary>Three scatters (X) or more open pick-a-door: the door the player picks shows the server's pick, the others what they hid, and the pick's bets are paid with the spin.</summary>
        [Fact]
        public void Scatters_open_pick_a_door_and_the_picked_door_is_paid()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "diamond");
            MinigameControlller doors = null;

            Assert.True(GameLoad.SpinUntil(app, game, () => (doors = Object.FindObjectOfType<MinigameControlller>()) != null));
            var bonus = game.Resolve<IMinigameDataProvider>().Data;
            var texts = doors.GetComponentsInChildren<DoorController>().Select(d => d.GetComponentInChildren<TMP_Text>()).ToList();
            Assert.True(app.App.RunUntil(() => !string.IsNullOrEmpty(doors.transform.Find("Multiplier").GetComponent<TMP_Text>().text), "doors shown", 5));
            doors.GetComponentsInChildren<UnityEngine.UI.Button>()[1].onClick.Invoke();

            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 10));
            Assert.Equal(new[] { bonus.remaining[0] / bonus.extraMultiplier + "x", bonus.pick + "x", bonus.remaining[1] / bonus.extraMultiplier + "x" }, texts.Select(t => t.text));
            Assert.Equal(bonus.totalWin + game.Resolve<IWinDataProvider>().TotalWin, game.Resolve<ISpinService>().GetCurrentGameSession().GameSessionWin);
        }
    }
}
