// Stand-in for the user playing the slot game named by --slot from the lobby: load, spin, change the bet, back to the lobby.
using System;
using System.Collections.Generic;
using Frame.Authentication;
using Frame.Orchestration;
using Raltero.Modules.Games;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.WelveTro;
using Zenject;
using Object = UnityEngine.Object;

namespace Start
{
    internal static class PlaySlot
    {
        /// <summary>Plays the slot game named by --slot from the lobby: load, spin, change the bet, back to the lobby; true when each step did what it should.</summary>
        public static bool Run(AppStart app, string gameId)
        {
            var userId = app.Resolve<IUserModel>().User.Id;
            long Balance() => app.Server.GetBalance(userId, "token");
            Console.WriteLine($"[play] balance {Balance()}; loading {gameId}");
            app.Resolve<IGameActivationService>().LoadGame(gameId);
            if (!app.RunUntil(() => app.State == "GAME", "GAME", 30)) return false;

            var game = Object.FindObjectOfType<GameObjectContext>().Container;
            var bets = game.Resolve<IBetModel>();
            var fsm = game.Resolve<GameFlowFSMWithoutEnum>();
            var received = new List<SpinResultVO>();
            game.Resolve<SpinResultReceivedSignal>().Event += received.Add;
            bool won = false, lost = false, ok = true;
            for (var spin = 1; spin <= 12 && (spin <= 4 || !(won && lost)); spin++)
            {
                if (spin == 4)
                {
                    bets.DecreaseBet();
                    Console.WriteLine($"[play] bet lowered to {bets.CurrentTotalBet} (coin value {bets.CurrentCoinValue})");
                }
                if (!app.RunUntil(() => fsm.State.Name == "IDLE", "IDLE", 10)) return false; // the user presses spin when the game is idle again
                var before = Balance();
                var bet = bets.CurrentTotalBet;
                received.Clear();
                game.Resolve<ISpinButtonExecutor>().RequestSpin(); // what the spin button does
                if (!app.RunUntil(() => received.Count > 0, "spin result", 10)) { Console.WriteLine($"[play] state {fsm.State.Name}"); return false; }
                var result = received[0];
                var win = game.Resolve<ISpinService>().GetCurrentGameSession().GameSessionWin; // the session's win: features and free spins included
                won |= win > 0;
                lost |= win == 0;
                ok &= Balance() == before - bet + win;
                Console.WriteLine($"[play] spin {spin}: bet {bet}, stops [{string.Join(",", result.ReelStops)}], win {win}, balance {before} -> {Balance()}");
            }

            Console.WriteLine("[play] back to the lobby");
            app.Resolve<IOrchestrator>().Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL, "", "");
            ok &= app.RunUntil(() => app.State == "DASHBOARD", "DASHBOARD", 30);
            Console.WriteLine($"[play] balance {Balance()}, won {(won ? "yes" : "no")}, lost {(lost ? "yes" : "no")}");
            return ok && won && lost;
        }
    }
}
