/*
 * Drives the wof_vegas game through its two wheel features and checks what the wheels show against
 * what the spin result carries. Each test boots the app, loads the game, and spins until the
 * parsed result holds the wanted feature key. It then waits frame by frame for the view to reach
 * the pose the result implies, and compares the payout with the game's win helper and the spin
 * service's session. Wheel angles are read from private view fields by reflection. Envelope picks
 * are made by sending OnMouseDown to an envelope view.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Games.ScriptsOnly.Scripts.Features.DoubleWheel;
using Games.ScriptsOnly.Scripts.Features.MultiPointer;
using Games.ScriptsOnly.Scripts.Services.Providers;
using Raltero.Slots.Services.SpinService;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    /// <summary>WofVegas: a spin whose result carries a double spin turns both wheels to the drawn prize and multiplier; one carrying pointers waits for the envelope pick.</summary>
    public class WofVegasTests
    {
        [Fact]
        public void Double_wheel_turns_both_wheels_to_the_drawn_prize_and_multiplier_whose_product_the_session_pays()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wof_vegas");
            var view = Object.FindObjectOfType<DoubleWheelView>();
            // Reads a private Transform field of the one DoubleWheelView by reflection; a field
            // name that does not exist makes GetField return null and the call throw.
            Transform Group(string field) => (Transform)typeof(DoubleWheelView).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            var config = game.Resolve<DoubleWheelConfigVO>();

            var result = GameLoad.SpinUntil(app, game, r => r.Value("DOUBLE_SPIN") != null);
            var spin = (Dictionary<string, object>)result.Value("DOUBLE_SPIN");
            // Result values come back boxed as objects of whatever numeric type the parser
            // produced, so they go through Convert rather than a cast.
            int prizeIndex = System.Convert.ToInt32(spin["prizeIndex"]), multiplierIndex = System.Convert.ToInt32(spin["multiplierIndex"]);

            // Each slice spans -360 / Count degrees in integer division, so the target is that
            // step times the index. With 12 values and prize index 3 it is -30 * 3 = -90 degrees.
            // Both wheels must be within 0.01 degrees of their targets before the limit of 5 runs
            // out.
            Assert.True(app.App.RunUntil(() => Quaternion.Angle(Group("_wofWheelGroup").localRotation, Quaternion.Euler(0, 0, -360 / config.wofWheelValues.Count * prizeIndex)) < 0.01f
                && Quaternion.Angle(Group("_multiWheelGroup").localRotation, Quaternion.Euler(0, 0, -360 / config.multiplierWheelValues.Count * multiplierIndex)) < 0.01f, "wheels turned", 5));
            long payout = System.Convert.ToInt64(spin["payout"]);
            // The double spin pays the prize times the multiplier, for example 500 * 3 = 1500.
            Assert.Equal(System.Convert.ToInt64(spin["prizeValue"]) * System.Convert.ToInt64(spin["multiplierValue"]), payout);
            var wins = game.Resolve<ISessionWinDataWofVegasHelper>(); // the lines' win (the same spin's pointers in it) and the bonus's, as the game pays them
            Assert.Equal(payout, wins.BonusWin);
            // The session's win splits into the helper's line part and its bonus part, so their
            // sum must match it exactly.
            Assert.Equal(game.Resolve<ISpinService>().GetCurrentGameSession().GameSessionWin, wins.TotalSessionWin + wins.BonusWin);
        }

        [Fact]
        public void A_win_without_a_feature_is_all_session_win_and_no_bonus_win()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wof_vegas");

            // Wants a winning spin that carries none of the three feature keys. A spin that does
            // carry pointers parks the game in MULTI_POINTER, so the player callback picks the
            // first envelope to let the loop go on spinning.
            GameLoad.SpinUntil(app, game, r => r.WinData?.TotalWin > 0 && new[] { "DOUBLE_SPIN", "MULTI_POINTER", "PRIZE_ENVELOPES" }.All(key => r.Value(key) == null),
                player: () => { if (GameLoad.State(game) == "MULTI_POINTER") Object.FindObjectsOfType<MultiPointerEnvelopeView>()[0].SendMessage("OnMouseDown"); }); // a spin with pointers on the way: the player picks
            // The win counters are read only once the whole presentation has finished and the game
            // is back at IDLE.
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 10));
            var wins = game.Resolve<ISessionWinDataWofVegasHelper>();
            Assert.Equal(0, wins.BonusWin);
            Assert.Equal(game.Resolve<ISpinService>().GetCurrentGameSession().GameSessionWin, wins.TotalSessionWin);
        }

        [Fact]
        public void Multi_pointer_waits_for_the_envelope_pick_then_turns_the_wheel_and_pays_the_values_under_its_pointers()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wof_vegas");
            var values = game.Resolve<MultiPointerConfigVO>().wheelValues;
            int n = values.Count;
            var pointer = (Dictionary<string, object>)GameLoad.SpinUntil(app, game, r => r.Value("MULTI_POINTER") != null).Value("MULTI_POINTER");
            int count = System.Convert.ToInt32(pointer["count"]), index = System.Convert.ToInt32(pointer["index"]);
            var envelopes = Object.FindObjectsOfType<MultiPointerEnvelopeView>();
            // An envelope counts as revealed when its Animator's BoolRed flag is set.
            bool Red(MultiPointerEnvelopeView e) => e.GetComponent<Animator>().GetBool("BoolRed");

            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "MULTI_POINTER", "MULTI_POINTER", 10)); // once the reels stopped
            // RunUntil returning false means no envelope turned red within the limit of 1, so
            // nothing is revealed before the pick.
            Assert.False(app.App.RunUntil(() => envelopes.Any(Red), "envelopes revealed before the pick", 1));
            envelopes[0].SendMessage("OnMouseDown");

            var wheel = Object.FindObjectOfType<MultiPointerView>()._wheelGroup;
            // The wheel stops with the pointers centred on index, so its start slice is index -
            // count / 2, with n added before the modulo to keep it non-negative. With n = 8, count
            // = 3 and index 0, that is (0 - 1 + 8) % 8 = 7, giving -45 * 7 = -315 degrees.
            Assert.True(app.App.RunUntil(() => Quaternion.Angle(wheel.localRotation, Quaternion.Euler(0, 0, -360 / n * ((index - count / 2 + n) % n))) < 0.01f, "wheel turned", 5));
            // After the pick, the order FindObjectsOfType returned has the first envelope
            // unrevealed and the other two red.
            Assert.Equal(new[] { false, true, true }, envelopes.Select(Red));
            // Sums the count values at index, index - 1, and so on, wrapping past zero, then
            // scales by the coin value. With n = 8, index 1 and count 3, that is values[1] +
            // values[0] + values[7].
            Assert.Equal(Enumerable.Range(0, count).Sum(i => values[(index - i + n) % n]) * (long)game.Resolve<Raltero.Slots.Bets.IBetModel>().CurrentCoinValue, System.Convert.ToInt64(pointer["payout"]));
        }
    }
}
