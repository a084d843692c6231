/*
 * Sequence task that counts the distinct reel positions used by "F" win lines and asks the
 * stampede executor to show that many animals. The task completes only when the executor raises
 * Completed.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace WildSavanna
{
    [SPKTask("ShowLionStampede")]
    public class ShowLionStampedeTask : AbstractTask
    {
        private Raltero.Slots.Services.Providers.IWinDataProvider _winDataProvider;
        private ILionStampedeExecutor _lionStampedeExecutor;

        public ShowLionStampedeTask(Raltero.Slots.Services.Providers.IWinDataProvider winDataProvider, ILionStampedeExecutor lionStampedeExecutor)
        {
            _winDataProvider = winDataProvider;
            _lionStampedeExecutor = lionStampedeExecutor;
        }

        public override void Execute()
        {
            List<UnityEngine.Vector2> symbols = new List<UnityEngine.Vector2>();
            foreach (UnityEngine.Vector2[] win in _winDataProvider.GetWinLines().Where(x => x.SymbolID == "F").Select(x => x.WinCoordinates))
            {
                foreach (var symbol in win)
                {
                    // A position shared by several win lines counts once: lines at
                    // (0,1),(1,1),(2,1) and (0,1),(1,2),(2,1) give a count of 4.
                    if (!symbols.Contains(symbol))
                    {
                        symbols.Add(symbol);
                    }
                }
            }
            // Subscribing before ShowLions means a completion raised synchronously is still
            // caught. The handler unsubscribes itself, so later stampedes do not complete this
            // task again.
            _lionStampedeExecutor.Completed += OnStampedeCompleted;
            _lionStampedeExecutor.ShowLions(symbols.Count);
        }

        private void OnStampedeCompleted()
        {
            _lionStampedeExecutor.Completed -= OnStampedeCompleted;
            Complete();
        }
    }
}
