using Raltero.Metrics;
using System;
using Games.CalneVel;
using Zenject;

namespace Raltero.CalneVel.Metrics
{
    /// <summary>
    /// Property Wrapper for all the Bingo properties. Extends the base GameEventPropertyWrapper class to support metrics properties unique to Bingo.
    /// </summary>
    /// <seealso cref="GameEventPropertyWrapper" />
    public class BingoGameEventPropertyWrapper : GameEventPropertyWrapper
    {
        #region Public Members

        /// <summary>
        /// Gets or sets the numbers daubed.
        /// </summary>
        /// <value>
        /// The numbers daubed.
        /// </value>
        public ulong? NumbersDaubed { get; set; }
        /// <summary>
        /// Gets or sets the bingos.
        /// </summary>
        /// <value>
        /// The bingos.
        /// </value>
        public ulong? Bingos { get; set; }
        /// <summary>
        /// Gets or sets the mega bingos.
        /// </summary>
        /// <value>
        /// The mega bingos.
        /// </value>
        public ulong? MegaBingos { get; set; }
        /// <summary>
        /// Gets or sets the bonus balls.
        /// </summary>
        /// <value>
        /// The bonus balls.
        /// </value>
        public ulong? BonusBalls { get; set; }

        /// <summary>
        /// Sends the start event.
        /// </summary>
        /// <param name="tokensWagered">The tokens wagered.</param>
        /// <param name="bingoCardsPlayed">The number of bingo cards played.</param>
        public void SendStartEvent(ulong tokensWagered, int bingoCardsPlayed)
        {
            // The card count must be positive. It is also the divisor in the per-card wager below.
            Validation.CheckPositive(bingoCardsPlayed, "bingoCardsPlayed");

            // Witin-game properties
            AddProperty(GameEventConstants.GameEventGenericProperties.CurrentTokensWagered, tokensWagered);
            AddProperty(GameEventConstants.GameEventGenericProperties.TokensWagered, tokensWagered);
            AddProperty(GameEventConstants.GameEventGenericProperties.CurrentGameTokensWagered, tokensWagered);
            AddProperty(GameEventConstants.GameEventGenericProperties.GameTokensWagered, tokensWagered);

            AddProperty(GameEventConstants.GameEventBingoProperties.CardsPlayed, bingoCardsPlayed);
            // Integer division drops the remainder. For example, 100 tokens on 3 cards gives 33
            // per card.
            AddProperty(GameEventConstants.GameEventBingoProperties.CurrentTokensWageredPerCard, tokensWagered / (ulong)bingoCardsPlayed);

            SendBingoEvent(GameEventConstants.GameEventNames.GameStarted);
        }

        /// <summary>
        /// Sends a generic Bingo action event excluding bonus balls.
        /// </summary>
        public void SendActionEvent()
        {
            SendBingoEvent(GameEventConstants.GameEventNames.GameAction);
        }

        public void SendFinishedEvent(ulong tokensWon, bool hadBingos)
        {
            // Witin-game properties
            AddProperty(GameEventConstants.GameEventGenericProperties.CurrentTokensWon, tokensWon);
            AddProperty(GameEventConstants.GameEventGenericProperties.TokensWon, tokensWon);
            AddProperty(GameEventConstants.GameEventGenericProperties.CurrentGameTokensWon, tokensWon);
            AddProperty(GameEventConstants.GameEventGenericProperties.GameTokensWon, tokensWon);

            AddProperty(GameEventConstants.GameEventBingoProperties.GamesPlayed, 1);
            // A 1 continues the bingo streak and a 0 ends it, in the same way as
            // ConsecutiveGameEventProperty updates.
            AddProperty(GameEventConstants.GameEventBingoProperties.ConsecutiveBingos, hadBingos ? 1 : 0);

            SendBingoEvent(GameEventConstants.GameEventNames.GameFinished);
        }

        /// <summary>
        /// Not supported in Bingo, use strongly typed send events
        /// </summary>
        /// <param name="eventName"></param>
        /// <exception cref="System.NotImplementedException"></exception>
        public override void SendEvent(GameEventConstants.GameEventConstantName eventName)
        {
            // All sends must go through the typed methods so that SetProperties runs. Calling this
            // override always throws.
            throw new NotImplementedException("SendEvent not supported in BingoGameEventPropertyWrapper, use specific send events instead");
        }

        /// <summary>
        /// Helper function to send an event after setting properties
        /// </summary>
        /// <param name="eventName"></param>
        private void SendBingoEvent(GameEventConstants.GameEventConstantName eventName)
        {
            SetProperties(); // before sending
            // This calls the base implementation directly, because this class's own SendEvent
            // override always throws.
            base.SendEvent(eventName);
        }

        /// <summary>
        /// Sets the properties before the event is sent or after complete game
        /// </summary>
        private void SetProperties()
        {
            // Counts that are null or zero are skipped, so those keys are not written for the
            // event.
            if (NumbersDaubed != null && NumbersDaubed > 0)
            {
                AddProperty(GameEventConstants.GameEventBingoProperties.NumbersDaubed, NumbersDaubed.Value);
            }
            if (Bingos != null && Bingos > 0)
            {
                AddProperty(GameEventConstants.GameEventBingoProperties.Bingos, Bingos.Value);
            }
            if (MegaBingos != null && MegaBingos > 0)
            {
                AddProperty(GameEventConstants.GameEventBingoProperties.MegaBingos, MegaBingos.Value);
            }
            if (BonusBalls != null && BonusBalls > 0)
            {
                AddProperty(GameEventConstants.GameEventBingoProperties.BonusBalls, BonusBalls.Value);
            }
        }

        #endregion
    }
}
