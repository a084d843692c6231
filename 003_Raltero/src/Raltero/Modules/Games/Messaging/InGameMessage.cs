/*
 * Supplies the text shown when leaving a game: the custom message when one is set, otherwise the
 * default line. The custom message lasts until a GameClosedSignal arrives on the SignalBus, which
 * resets it to empty. Null or empty custom text falls back to the default.
 */
using System;
using Zenject;
using Frame.Logger;
using Modules.UnitasksForNoobs;

namespace Raltero.Modules.Games.Messaging
{
    public class InGameMessage : IInGameMessage
    {
        const string defaultExitMessage = "You can stay right here or head back to the casino...";
        string customExitMessage = string.Empty;
        public string CustomGameExitScreen { get; set; }

        public InGameMessage(SignalBus signalBus)
        {
            signalBus.Subscribe<GameClosedSignal>(OnGameExited);
        }

        public string GetExitMessage()
        {
            if (string.IsNullOrEmpty(customExitMessage))
            {
                return defaultExitMessage;
            }

            return customExitMessage;
        }

        public void SetCustomExitMessage(string exitMessage)
        {
            customExitMessage = exitMessage;
        }

        private void OnGameExited()
        {
            SetCustomExitMessage(string.Empty);
        }
    }
}
