// Stand-in for the user in a sublobby hall: opens a hall from the lobby, reads the machine cards it lays out and presses a game's card.
using System;
using System.Collections.Generic;
using System.Linq;
using Frame.Orchestration;
using Frame.Progressions;
using Raltero.Modules.Games;
using Raltero.Modules.Progressions;
using Raltero.Modules.Sublobby;
using Raltero.WelveTro;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Start
{
    public static class PlayHall
    {
        /// <summary>The machine cards the open hall laid out, in order.</summary>
        public static List<SublobbyMachineView> Cards()
            => Object.FindObjectOfType<SublobbyView>()?.GetComponentsInChildren<SublobbyMachineView>().ToList() ?? new List<SublobbyMachineView>();

        /// <summary>A card's game id (its prefab is machine_ + game id).</summary>
        public static string GameId(SublobbyMachineView card) => card.name.Replace("(Clone)", "").Substring("machine_".Length);

        /// <summary>A card's lock is shown.</summary>
        public static bool Locked(SublobbyMachineView card) => card.GetComponentInChildren<SublobbyMachineLock>() != null;

        /// <summary>
        /// Waits in the hall being opened until it laid out a card for each of its machines, each card shown (idle) and locked
        /// only when its machine is not owned. True when so; <paramref name="line"/>: the hall and the cards shown.
        /// </summary>
        public static bool Shown(AppStart app, out string line)
        {
            var model = app.Resolve<ISublobbyActivationModel>();
            bool Ready() => app.State == GrandState.SUBLOBBY && model.Machines != null && Cards().Count == model.Machines.Count
                && Cards().All(c => c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("IdleAnimation"))
                && Cards().Select(Locked).SequenceEqual(model.Machines.Select(m => !m.Owned));
            var shown = app.RunUntil(Ready, "the hall's cards", 20);
            var cards = Cards().Select(c => $"{GameId(c)} (level {c.GetComponentInChildren<TMP_Text>().text}{(Locked(c) ? ", locked" : "")})");
            line = $"hall {model.SublobbyId}, cards shown: {string.Join(", ", cards.DefaultIfEmpty("none"))}";
            return shown;
        }

        /// <summary>
        /// Opens the hall of the game's machine from the lobby and presses its card (the card's button: SublobbyMachineView, SublobbyView,
        /// SublobbyPresenter, the game activation service) until the game loads. A locked card is pressed once (the app starts nothing
        /// for it); the player then earns the card's level and opens the hall again. True when the game is loading.
        /// </summary>
        public static bool Launch(AppStart app, string gameId)
        {
            var hall = app.Resolve<GameConfigurationHelper>().MachineConfigs?.FirstOrDefault(m => m.GameId == gameId)?.Sublobby;
            if (hall == null)
            {
                Console.WriteLine($"[play] {gameId} is no lobby machine");
                return false;
            }
            app.Resolve<ISublobbyActivationService>().LoadSublobby(hall, "dashboard");
            var shown = Shown(app, out var line);
            var card = Cards().FirstOrDefault(c => GameId(c) == gameId);
            if (card == null || !shown)
            {
                Console.WriteLine($"[play] {line}; no card {gameId} to press");
                return false;
            }
            var locked = Locked(card);
            card.GetComponentInChildren<Button>().OnPointerClick(null);
            var loading = app.RunUntil(() => app.State != GrandState.SUBLOBBY, "the card's game loading", locked ? 3 : 10);
            Console.WriteLine($"[play] {line}; pressed {gameId}: state {app.State}, game asked for: {app.Resolve<IGameActivationModel>().GameId ?? "none"}");
            if (!locked) return loading && app.Resolve<IGameActivationModel>().GameId == gameId;
            if (loading) return false;
            // The locked card started nothing. Back in the lobby the player earns the card's level, then opens the hall again.
            app.Resolve<IOrchestrator>().Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL, string.Empty, string.Empty);
            var level = int.Parse(card.GetComponentInChildren<TMP_Text>().text);
            var progressions = app.Resolve<IProgressionsModel>();
            while (progressions.GetProgression("global-fdp").Level < level)
            {
                var total = progressions.GetProgression("global-fdp").Total;
                app.Resolve<GrandProgressionsService>().ContributeProgression("global-fdp", 500);
                if (!app.RunUntil(() => progressions.GetProgression("global-fdp").Total > total, "the xp", 10)) return false;
            }
            Console.WriteLine($"[play] xp earned: level {progressions.GetProgression("global-fdp").Level}");
            return app.RunUntil(() => app.State == GrandState.DASHBOARD, "the dashboard", 20) && Launch(app, gameId);
        }
    }
}
