// Stand-in for the user playing the slot game named by --slot from the lobby (its hall's machine card pressed): spins (quick stop, skip, win tiers, feature states, presses where a feature waits for the player, claimed prizes), bet, paytable, autoplay, back to the lobby (also after a failed game).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Frame.Authentication;
using Frame.Orchestration;
using OrchestrationInitializer = Raltero.Common.Orchestration.OrchestrationInitializer;
using Raltero.Slots.Animation;
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.GameStates;
using Raltero.Slots.Keypad;
using Raltero.Slots.Keypad.BaseGame.AutoPlay;
using Raltero.Slots.Keypad.BaseGame.Paytable;
using Raltero.Slots.Keypad.BaseGame.SkipWinPresentation;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Slots.Keypad.BaseGame.StopButton;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.WinTiersSystem;
using Raltero.WelveTro;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Object = UnityEngine.Object;

namespace Start
{
    internal static class PlaySlot
    {
        static readonly string[] BaseStates = { "LOADING", "IDLE", "SPINNING", "WIN_INTRO", "WIN_PRESENTATION", "WIN_OUTRO", "NOT_ENOUGH_COINS" };

        /// <summary>
        /// Plays the slot game named by --slot from the lobby (its card pressed in its hall): spins (up to 40) until it has a win, a loss and, where the
        /// game's state machine has feature states, one of them visited; quick stop, skip, paytable, autoplay; back to the
        /// lobby. True when each step did what it should.
        /// </summary>
        public static bool Run(AppStart app, string gameId)
        {
            if (Play(app, gameId)) return true;
            // A failed game: back to the lobby before the next --slot. A load that never ends is cancelled as the loading
            // popup's Cancel does (the loading sequence's abort runs its own way back); a game already shown, by the lobby button.
            if (app.State == "LOADING_GAME")
            {
                var init = app.Scene.Container.ResolveAll<IInitializable>().OfType<OrchestrationInitializer>().Single();
                object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
                ((List<TaskSequence>)Field(Field(init, "_monitor"), "_registeredSequence")).Single(s => s.Id == "loadingGameSequence").Abort();
            }
            else if (app.State == "GAME" || app.State == "SUBLOBBY") app.Resolve<IOrchestrator>().Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL, "", "");
            app.RunUntil(() => app.State == "DASHBOARD", "DASHBOARD after the failed game", 30);
            return false;
        }

        static bool Play(AppStart app, string gameId)
        {
            var userId = app.Resolve<IUserModel>().User.Id;
            long Balance() => app.Server.GetBalance(userId, "token");
            Console.WriteLine($"[play] balance {Balance()}; loading {gameId}");
            if (!PlayHall.Launch(app, gameId) || !app.RunUntil(() => app.State == "GAME", "GAME", 30)) return false;

            var context = Object.FindObjectOfType<GameObjectContext>();
            var game = context.Container;
            var bets = game.Resolve<IBetModel>();
            var fsm = game.TryResolve<GameFlowFSMWithoutEnum>();
            var own = fsm == null ? game.Resolve<GameFlowFSM>() : null; // a game's own machine (riches_of_egypt) in place of the generic one
            var visited = new List<string>();
            var State = Flow(game, visited.Add);
            bool Idle() => State() == "IDLE";
            var lobby = Clickables().ToHashSet(); // what the player could press before the game: not the game's to press
            Func<bool> Player(Func<bool> done) => Pressing(State, context.transform, lobby, done);
            var featureStates = (fsm != null ? fsm.SerializableStateMachine.States.Select(s => s.Name) : own.GetInfo().States.Select(s => ((Raltero.Slots.GameStates.States.IGameState)s.UnderlyingState).Name)).Except(BaseStates).ToList();
            var intros = own == null ? new List<MechanimAnimationEvent>() : context.GetComponentsInChildren<Animator>(true).SelectMany(a => a.GetBehaviours<MechanimAnimationEvent>()).Where(e => e.GetType().Name.EndsWith("IntroCompleteEvent")).ToList();
            var played = new HashSet<MechanimAnimationEvent>(); // the intros its own machine plays (game, free spins, hot mode): features too
            foreach (var intro in intros)
                intro.OnStateEntered += (a, s, l) => { if (played.Add(intro)) Console.WriteLine($"[play] feature {intro.GetType().Name.Replace("CompleteEvent", "")}"); };
            var received = new List<SpinResultVO>();
            game.Resolve<SpinResultReceivedSignal>().Event += received.Add;
            var tiers = Object.FindObjectOfType<WinTiersView>();
            var skip = Object.FindObjectOfType<SkipWinPresentationButton>();
            var tierSteps = 0;
            foreach (var idle in tiers == null ? new WinTiersIdleMechanimEvent[0] : tiers.WinTiersAnimator.GetBehaviours<WinTiersIdleMechanimEvent>())
                idle.OnStateEntered += (a, s, l) => tierSteps++;
            bool won = false, lost = false, feature = featureStates.Count == 0, skipped = false, ok = true;
            for (var spin = 1; spin <= 40 && (spin <= 4 || !(won && lost && feature && played.Count == intros.Count)); spin++)
            {
                if (spin == 4)
                {
                    bets.DecreaseBet();
                    Console.WriteLine($"[play] bet lowered to {bets.CurrentTotalBet} (coin value {bets.CurrentCoinValue})");
                }
                if (!app.RunUntil(Idle, "IDLE", 60)) return false; // the user presses spin when the game is idle again
                var before = Balance();
                var bet = bets.CurrentTotalBet;
                var calls = app.Server.Log.Count;
                received.Clear();
                visited.Clear();
                tierSteps = 0;
                game.Resolve<ISpinButtonExecutor>().RequestSpin(); // what the spin button does
                if (!app.RunUntil(() => received.Count > 0, "spin result", 10)) { Console.WriteLine($"[play] state {State()}"); return false; }
                if (spin == 2) ok &= QuickStop(app, game);
                var win = game.Resolve<ISpinService>().GetCurrentGameSession().GameSessionWin; // the session's win: features and free spins included
                var winData = game.Resolve<IWinDataProvider>();
                var lineWin = winData.HasWin() ? winData.TotalWin : 0; // what the win presentation shows: a win on lines (the session's win may add feature awards; a token fairy's award, without lines, the fairy shows)
                var skipping = lineWin > 0 && tiers != null && skip != null && !skipped; // the first win's presentation is skipped
                if (skipping)
                {
                    ok &= skipped = app.RunUntil(() => game.Resolve<WinTiersPresentation>().IsShowingWin, "win presentation", 10);
                    skip.SkipWinPresentation(); // what the skip button does
                    ok &= app.RunUntil(Idle, "IDLE after the skip", 2);
                    Console.WriteLine($"[play] skipped the win presentation: {tiers._amountText.text} shown");
                }
                if (!app.RunUntil(Player(Idle), "IDLE", 60)) return false;
                won |= win > 0 && !skipping;
                lost |= win == 0;
                // A prize the spin offered (RocknReel's coin prize, DoND's banker offers) is credited when the game claims one through /claim.
                var offers = Offers(received[0].GameSpecificValues).ToList();
                bool Claimed() => app.Server.Log.Skip(calls).Any(l => l.EndsWith("/claim -> 200"));
                var claimed = offers.Count > 0 && app.RunUntil(Claimed, "the prize claimed", 5) ? offers.FirstOrDefault(x => Balance() == before - bet + win + x) : 0;
                ok &= Balance() == before - bet + win + claimed;
                Console.WriteLine($"[play] spin {spin}: bet {bet}, stops [{string.Join(",", received[0].ReelStops)}], win {win}" +
                    (claimed > 0 ? $", prize claimed {claimed}" : "") + $", balance {before} -> {Balance()}");
                if (lineWin > 0 && tiers != null && !skipping)
                    Console.WriteLine($"[play] win tier {game.Resolve<WinTiersModel>().GetTierForWin((float)lineWin / bet)}: {tierSteps} tier steps, {tiers._amountText.text} shown");
                foreach (var state in visited.Where(featureStates.Contains).Distinct())
                {
                    feature = true;
                    Console.WriteLine($"[play] feature {state}");
                }
            }
            ok &= Paytable(app, game) && Autoplay(app, game, received, Player(Idle), Player(() => received.Count >= 3));

            Console.WriteLine("[play] back to the lobby");
            app.Resolve<IOrchestrator>().Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL, "", "");
            ok &= app.RunUntil(() => app.State == "DASHBOARD", "DASHBOARD", 30);
            Console.WriteLine($"[play] balance {Balance()}, won {(won ? "yes" : "no")}, lost {(lost ? "yes" : "no")}" +
                (featureStates.Count > 0 ? $", feature state {(feature ? "visited" : "not visited")}" : "") + (intros.Count > 0 ? $", intros played {played.Count} of {intros.Count}" : ""));
            return ok && won && lost && feature && played.Count == intros.Count;
        }

        /// <summary>The game's flow machine, the generic one or a game's own (riches_of_egypt): its state's name; each state it enters goes to entered.</summary>
        internal static Func<string> Flow(DiContainer game, Action<string> entered)
        {
            var fsm = game.TryResolve<GameFlowFSMWithoutEnum>();
            if (fsm != null)
            {
                fsm.OnTransitioned(t => entered(t.Destination.Name));
                return () => fsm.State.Name;
            }
            var own = game.Resolve<GameFlowFSM>();
            own.OnTransitioned(t => entered(t.Destination.Name));
            return () => own.State.Name;
        }

        /// <summary>The stop button pressed while the reels spin: they stop at once (within a few frames).</summary>
        static bool QuickStop(AppStart app, DiContainer game)
        {
            var reels = game.Resolve<ISpinScheduler>();
            if (!reels.IsSpinning()) return true; // already stopped: nothing to stop
            game.Resolve<IStopSpinButtonPM>().RequestStopSpin();
            var frames = 0;
            var stopped = app.RunUntil(() => { frames++; return !reels.IsSpinning(); }, "reels stopped", 2);
            Console.WriteLine($"[play] quick stop: reels stopped {frames} frames after the stop button");
            return stopped && reels.WasQuickStopRequested();
        }

        /// <summary>The paytable button: the paytable shows the server's pays page by page (spin disabled), then closes.</summary>
        static bool Paytable(AppStart app, DiContainer game)
        {
            var view = Object.FindObjectOfType<PaytableView>(true);
            var button = Object.FindObjectOfType<PaytableButton>(true);
            if (view == null || button == null) return true; // no paytable in this game
            button.OpenPaytable(); // what the paytable button does
            app.RunUntil(() => true, "a frame", 1);
            var ok = view.gameObject.activeSelf && game.Resolve<IPaytableExecutor>().IsShowing;
            string Page() => string.Join(", ", view.GetComponentsInChildren<TMP_Text>().Select(t => $"{t.name} {t.text}"));
            Console.WriteLine($"[play] paytable shown: {Page()}");
            view.GetComponentInChildren<PaytablePageForwardButtonView>().OnViewTouch();
            Console.WriteLine($"[play] paytable next page: {Page()}");
            view.GetComponentInChildren<PaytableCloseButtonView>().OnButtonClicked();
            app.RunUntil(() => true, "a frame", 1);
            Console.WriteLine($"[play] paytable closed: {!view.gameObject.activeSelf}");
            return ok && !view.gameObject.activeSelf;
        }

        /// <summary>Autoplay started from the keypad spins on its own; cancelled, the game stays idle.</summary>
        static bool Autoplay(AppStart app, DiContainer game, List<SpinResultVO> received, Func<bool> idle, Func<bool> threeSpins)
        {
            received.Clear();
            var autoplay = game.Resolve<IAutoSpinButtonPM>();
            autoplay.RequestStartAutoSpins(10);
            var ok = app.RunUntil(threeSpins, "three auto spins", 60);
            autoplay.RequestCancelAutoPlay();
            ok &= app.RunUntil(idle, "IDLE after cancelling autoplay", 60);
            var spins = received.Count;
            app.RunUntil(() => false, "nothing more", 2);
            Console.WriteLine($"[play] autoplay: {spins} spins on their own, cancelled; {received.Count - spins} more after that");
            return ok && received.Count == spins;
        }

        /// <summary>Coin prizes a spin offers for a claim (an "offer" with its claim "hash"; not RocknReel's free-spins choice).</summary>
        static IEnumerable<long> Offers(object value)
            => value is Dictionary<string, object> d ? (d.ContainsKey("offer") && d.ContainsKey("hash") ? new[] { Convert.ToInt64(d["offer"]) } : new long[0])
                    .Concat(d.Where(e => e.Key != "freespinPrize").SelectMany(e => Offers(e.Value)))
                : value is IEnumerable<object> list ? list.SelectMany(Offers) : new long[0];

        /// <summary>The player's answer where a feature state asks for a decision: the decision view (Execute) of that name.</summary>
        static readonly Dictionary<string, string> Decisions = new Dictionary<string, string> { ["DOND_BANKER_OFFER"] = "Deal", ["DOND_SWAP"] = "Swap", ["DOND_PEEK"] = "Peek" };

        /// <summary>
        /// The player while the game waits on them: once a feature state holds a second, answers its decision (once) and presses, one a frame,
        /// what the game offers: a button (a click; each once), a clickable view (OnMouseDown / OnMouseUpAsButton; again once all were pressed),
        /// of the game or come with the feature.
        /// </summary>
        internal static Func<bool> Pressing(Func<string> current, Transform game, HashSet<Component> lobby, Func<bool> done)
        {
            var pressed = new HashSet<Component>();
            var shown = new HashSet<string>();
            string state = null;
            var frames = 0;
            return () =>
            {
                if (done()) return true;
                if (current() != state) { state = current(); frames = 0; }
                if (++frames < 60 || BaseStates.Contains(state)) return false; // after a second
                if (frames == 60 && Decisions.TryGetValue(state, out var answer))
                {
                    Console.WriteLine($"[play] {state} waits: {answer}");
                    game.GetComponentsInChildren<MonoBehaviour>().FirstOrDefault(b => b.name == answer && b.GetType().GetMethod("Execute") != null)?.SendMessage("Execute");
                }
                var target = Clickables().FirstOrDefault(c => (c.transform.IsChildOf(game) || !lobby.Contains(c)) && !pressed.Contains(c));
                if (target == null) { pressed.RemoveWhere(c => !(c is Button)); return false; }
                pressed.Add(target);
                if (shown.Add(state + target.GetType().Name)) Console.WriteLine($"[play] {state} waits: pressing {target.GetType().Name} {target.name}");
                if (target is Button button) button.OnPointerClick(null);
                else target.SendMessage(Click(target));
                return false;
            };
        }

        internal static IEnumerable<Component> Clickables()
            => Object.FindObjectsOfType<Button>().Where(b => b.IsInteractable() && b.GetComponentInParent<BaseKeypadElement>() == null) // not the keypad's
                .Concat<Component>(Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled && Click(b) != null && b.GetType().GetMethod("Execute") == null)); // not a decision view

        static string Click(Component view) => new[] { "OnMouseDown", "OnMouseUpAsButton" }
            .FirstOrDefault(m => view.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
    }
}
