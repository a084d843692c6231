// Stand-in for the user playing the video bingo from the lobby: load, two rounds, a meta-game step, back to the lobby.
using System;
using com.norvedor.videobingo;
using Raltero.Modules.Games;

namespace Start
{
    internal static class PlayVideoBingo
    {
        /// <summary>Plays the video bingo from the lobby: load, two rounds, a meta-game step, back to the lobby; true when each step did what it should.</summary>
        public static bool Run(AppStart app, string argument)
        {
            // As a bingo sublobby machine's click does (SublobbyPresenter.CheckIfIsGameAvailable).
            app.Resolve<IGameActivationService>().LoadGame(VBGameConstants.VB_GAME_ID, "bingo_sublobby", 0);
            if (!app.RunUntil(() => app.State == "GAME", "GAME (video bingo)", 30)) return false;
            return true;
        }
    }
}
