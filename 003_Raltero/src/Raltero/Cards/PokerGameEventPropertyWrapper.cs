/*
 * Builds the property bag for poker analytics events from round context that the caller sets
 * beforehand in the nullable properties. Each Send method clears the shared dictionary, fills it
 * from that context through HandleTokensWon and SetProperties, and hands it to the injected
 * analytics service with the event-specific arguments. Because the dictionary is keyed by property
 * name, a later AddProperty for the same name replaces the earlier value rather than adding to it.
 * Init has to be called by injection before any Send method, since every one of them uses the
 * service.
 */
using Modules.Game.Scripts.App;
using System.Collections.Generic;
using Zenject;


namespace Raltero.Cards
{
    /// <summary>
    /// Property Wrapper for all the Pair Poker properties. Collects the metrics properties unique to Pair Poker and fires them through the game analytics service.
    /// </summary>
    public class PokerGameEventPropertyWrapper
    {
        // Base Dependencies
        private IGameAnalyticsService _gameAnalyticsService;

        // Context Variables
        public ulong? TokensWagered { get; set; }
        public ulong? TokensWon { get; set; }
        /// <summary>
        /// A null context value means the related metrics are left out of the next event;
        /// PokerHandResult.None is skipped in the same way.
        /// </summary>
        public PokerHandResult? HandResult { get; set; }
        public bool? WinningHand { get; set; }
        public bool? WonDoubleGame { get; set; }
        public bool? WinOut { get; set; }
        public DoubleResultType? DoubleResult { get; set; }
        public Cards? MyCard { get; set; }
        public CardRank? MyRank { get; set; }
        public Cards? YourCard { get; set; }
        public CardRank? YourRank { get; set; }

        /// <summary>
        /// One dictionary is reused for every event and the same instance is passed to the service
        /// each time, so every Send method clears it first.
        /// </summary>
        private Dictionary<string, object> properties = new Dictionary<string, object>();


        /// <summary>
        /// Zenject calls this through method injection; until then _gameAnalyticsService is null.
        /// </summary>
        [Inject]
        public void Init
        (
            IGameAnalyticsService gameAnalyticsService
        )
        {
            _gameAnalyticsService = gameAnalyticsService;
        }

        /// <summary>
        /// Handles the tokens won.
        /// </summary>
        /// <param name="tokensWon">The tokens won.</param>
        private void HandleTokensWon(ulong tokensWon)
        {
            AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentTokensWon, tokensWon);
            AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.TokensWon, tokensWon);
            AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentGameTokensWon, tokensWon);
            AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.GameTokensWon, tokensWon);
            AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.ConsecutiveTokensWon, tokensWon);

            // Records 1 for any nonzero win and 0 for a hand that won nothing.
            AddProperty(Metrics.GameEventConstants.GameEventCardProperties.ConsecutiveWinningHands, tokensWon > 0 ? 1UL : 0UL);
            // The multiplier is sent in tenths and truncated: 50 won on 20 wagered gives 2.5 * 10
            // = 25; 15 on 20 gives 7.5, sent as 7. A null wager compares as false here, so the
            // value is 0.
            AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentMultiplier, TokensWagered > 0 ? (ulong) ((tokensWon / (float) TokensWagered.Value) * 10f) : 0);

            if (tokensWon > 0)
            {
                // Counts only a win above the stake: 30 won on 20 wagered adds WinningHandsProfit,
                // while 20 on 20 does not.
                if (TokensWagered != null && tokensWon > TokensWagered.Value)
                {
                    AddProperty(Metrics.GameEventConstants.GameEventCardProperties.WinningHandsProfit, 1);
                }
            }
        }

        /// <summary>
        /// Sends the deal event.
        /// </summary>
        public void SendDealEvent()
        {
            // Clearing drops keys left from the previous event, which would otherwise be sent
            // again.
            properties.Clear();

            // HandsPlayed is added only by the deal event, so each dealt hand counts once.
            AddProperty(Metrics.GameEventConstants.GameEventCardProperties.HandsPlayed, 1);

            if (TokensWagered.HasValue)
            {
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentTokensWagered, TokensWagered.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.TokensWagered, TokensWagered.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentGameTokensWagered, TokensWagered.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.GameTokensWagered, TokensWagered.Value);
            }

            if (TokensWon.HasValue)
            {
                HandleTokensWon(TokensWon.Value);
            }

            // Runs after HandleTokensWon, so the CurrentMultiplier written here replaces the one
            // written there.
            SetProperties();

            // The wager is cast from ulong to long for the service call.
            _gameAnalyticsService.FirePokerRoundStarted((long)TokensWagered.Value, properties);
        }

        /// <summary>
        /// Sends the round over event.
        /// </summary>
        /// <param name="winnings">The winnings.</param>
        /// <param name="hand">The hand.</param>
        public void SendRoundOverEvent(long winnings, string hand)
        {
            properties.Clear();

            if (TokensWagered.HasValue)
            {
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentTokensWagered, TokensWagered.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.TokensWagered, TokensWagered.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentGameTokensWagered, TokensWagered.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.GameTokensWagered, TokensWagered.Value);
            }

            if (TokensWon.HasValue)
            {
                HandleTokensWon(TokensWon.Value);
            }

            SetProperties();

            // Same property set as the deal event minus HandsPlayed, plus the caller's winnings
            // and hand text.
            _gameAnalyticsService.FirePokerRoundFinished((long)TokensWagered.Value, winnings, hand, properties);
        }

        public void SendDoubleNoThanksEvent(long winnings, string hand)
        {
            properties.Clear();

            if (TokensWagered.HasValue)
            {
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentTokensWagered, TokensWagered.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.TokensWagered, TokensWagered.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentGameTokensWagered, TokensWagered.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.GameTokensWagered, TokensWagered.Value);
            }

            if (TokensWon.HasValue)
            {
                HandleTokensWon(TokensWon.Value);
            }

            SetProperties();

            // Sends the same property set as the round-over event; only the service method
            // differs.
            _gameAnalyticsService.FirePokerDoubleNoThanks((long)TokensWagered.Value, winnings, hand, properties);
        }

        public void SendBetChangeEvent(long selectedBet, long previousBet)
        {
            // Only the context-derived values from SetProperties go with a bet change; no wager or
            // win keys are added.
            properties.Clear();
            SetProperties();
            _gameAnalyticsService.FirePokerBetChange(selectedBet, previousBet, properties);
        }

        /// <summary>
        /// Sends the double game event.
        /// </summary>
        public void SendDoubleGameEvent()
        {
            // A double counts TimesDoubled once and uses the Minigame wager and win keys instead
            // of the Game ones.
            properties.Clear();
            AddProperty(Metrics.GameEventConstants.GameEventCardProperties.TimesDoubled, 1);

            if (TokensWagered.HasValue)
            {
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentTokensWagered, TokensWagered.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.TokensWagered, TokensWagered.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentMinigameTokensWagered, TokensWagered.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.MinigameTokensWagered, TokensWagered.Value);
            }

            if (TokensWon.HasValue)
            {
                // Wins are added directly rather than through HandleTokensWon, so no
                // consecutive-win, profit or WinningHands-from-tokens keys come from this step.
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentTokensWon, TokensWon.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.TokensWon, TokensWon.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentMinigameTokensWon, TokensWon.Value);
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.MinigameTokensWon, TokensWon.Value);
            }

            // WonDoubleGame is used only when DoubleResult is absent; when DoubleResult is set,
            // the switch below decides the success and streak keys instead.
            if (DoubleResult == null)
            {
                if (WonDoubleGame != null)
                {
                    AddProperty(WonDoubleGame.Value ? Metrics.GameEventConstants.GameEventCardProperties.SuccessfulDoubles : Metrics.GameEventConstants.GameEventCardProperties.UnsuccessfulDoubles, 1);
                    AddProperty(WonDoubleGame.Value ? Metrics.GameEventConstants.GameEventCardProperties.ConsecutiveDoubles : Metrics.GameEventConstants.GameEventCardProperties.ConsecutiveDoubles, WonDoubleGame.Value ? 1UL : 0UL);
                }
            }

            if (WinOut != null)
            {
                if (WinOut.Value)
                {
                    // MaxDoubles is added only when WinOut is true; false or null adds nothing.
                    AddProperty(Metrics.GameEventConstants.GameEventCardProperties.MaxDoubles, 1);
                }
            }

            if (DoubleResult.HasValue)
            {
                // Enum values are sent as their numbers, and a missing card or rank is sent as 0.
                AddProperty(Metrics.GameEventConstants.GameEventCardProperties.CurrentDoubleResult, (ulong)DoubleResult.Value);
                AddProperty(Metrics.GameEventConstants.GameEventCardProperties.CurrentDoubleMyCard, (ulong)(MyCard.HasValue ? MyCard.Value : 0));
                AddProperty(Metrics.GameEventConstants.GameEventCardProperties.CurrentDoubleMyRank, (ulong)(MyRank.HasValue ? MyRank.Value : 0));
                AddProperty(Metrics.GameEventConstants.GameEventCardProperties.CurrentDoubleYourCard, (ulong)(YourCard.HasValue ? YourCard.Value : 0));
                AddProperty(Metrics.GameEventConstants.GameEventCardProperties.CurrentDoubleYourRank, (ulong)(YourRank.HasValue ? YourRank.Value : 0));

                // Lose and Push both count as unsuccessful and set ConsecutiveDoubles to 0; they
                // differ only in adding LosingDoubles or PushDoubles. A result other than these
                // three adds no outcome keys.
                switch (DoubleResult.Value)
                {
                    case DoubleResultType.Win:
                        AddProperty(Metrics.GameEventConstants.GameEventCardProperties.SuccessfulDoubles, 1);
                        AddProperty(Metrics.GameEventConstants.GameEventCardProperties.ConsecutiveDoubles, 1);
                        break;
                    case DoubleResultType.Lose:
                        AddProperty(Metrics.GameEventConstants.GameEventCardProperties.UnsuccessfulDoubles, 1);
                        AddProperty(Metrics.GameEventConstants.GameEventCardProperties.ConsecutiveDoubles, 0);
                        AddProperty(Metrics.GameEventConstants.GameEventCardProperties.LosingDoubles, 1);
                        break;
                    case DoubleResultType.Push:
                        AddProperty(Metrics.GameEventConstants.GameEventCardProperties.UnsuccessfulDoubles, 1);
                        AddProperty(Metrics.GameEventConstants.GameEventCardProperties.ConsecutiveDoubles, 0);
                        AddProperty(Metrics.GameEventConstants.GameEventCardProperties.PushDoubles, 1);
                        break;
                }
            }

            SetProperties();

            // A card that is not set is passed as an empty string.
            _gameAnalyticsService.FirePokerDoubled((long)TokensWagered.Value, (long)TokensWon.Value, YourCard.HasValue ? YourCard.Value.ToString() : "", MyCard.HasValue ? MyCard.Value.ToString() : "", properties);
        }

        /// <summary>
        /// Adds the keys that come from the shared context, so every event type gets them after its
        /// own keys and can overwrite a same-named key added earlier.
        /// </summary>
        private void SetProperties()
        {
            // Winning Hand

            if (WinningHand != null && WinningHand.Value)
            {
                AddProperty(Metrics.GameEventConstants.GameEventCardProperties.WinningHands, 1);
            }

            if (TokensWon != null && TokensWagered != null)
            {
                // A zero wager gives 0 instead of dividing by zero; the multiplier is in tenths,
                // as in HandleTokensWon.
                AddProperty(Metrics.GameEventConstants.GameEventGenericProperties.CurrentMultiplier, TokensWagered.Value <= 0 ? 0UL : (ulong) ((TokensWon / (float) TokensWagered.Value) * 10f));
            }

            // Hand Result

            if (HandResult != null && HandResult.Value != PokerHandResult.None)
            {
                // Stays null for any result the switch does not list, in which case only
                // CurrentHandResult is sent.
                Metrics.GameEventConstants.GameEventConstantName handPropertyName = null;

                // The hand result is recorded by its enum number, in addition to the one-off count
                // for its named result key below.
                AddProperty(Metrics.GameEventConstants.GameEventCardProperties.CurrentHandResult, (ulong)HandResult);

                switch (HandResult)
                {
                    case PokerHandResult.JacksOrBetter:
                        handPropertyName = Metrics.GameEventConstants.GameEventCardProperties.ResultJacksOrBetter;
                        break;
                    case PokerHandResult.TwoPair:
                        handPropertyName = Metrics.GameEventConstants.GameEventCardProperties.ResultTwoPair;
                        break;
                    case PokerHandResult.ThreeOfAKind:
                        handPropertyName = Metrics.GameEventConstants.GameEventCardProperties.ResultThreeOfAKind;
                        break;
                    case PokerHandResult.FourOfAKind:
                        handPropertyName = Metrics.GameEventConstants.GameEventCardProperties.ResultFourOfAKind;
                        break;
                    case PokerHandResult.Straight:
                        handPropertyName = Metrics.GameEventConstants.GameEventCardProperties.ResultStraight;
                        break;
                    case PokerHandResult.Flush:
                        handPropertyName = Metrics.GameEventConstants.GameEventCardProperties.ResultFlush;
                        break;
                    case PokerHandResult.FullHouse:
                        handPropertyName = Metrics.GameEventConstants.GameEventCardProperties.ResultFullHouse;
                        break;
                    case PokerHandResult.StraightFlush:
                        handPropertyName = Metrics.GameEventConstants.GameEventCardProperties.ResultStraightFlush;
                        break;
                    case PokerHandResult.FiveOfAKind:
                        handPropertyName = Metrics.GameEventConstants.GameEventCardProperties.ResultFiveOfAKind;
                        break;
                    case PokerHandResult.WildRoyalFlush:
                        handPropertyName = Metrics.GameEventConstants.GameEventCardProperties.ResultWildRoyalFlush;
                        break;
                    case PokerHandResult.RoyalFlush:
                        handPropertyName = Metrics.GameEventConstants.GameEventCardProperties.ResultRoyalFlush;
                        break;
                }

                // Skips the per-result count when the result had no matching key.
                if (handPropertyName != null)
                {
                    AddProperty(handPropertyName, 1);
                }
            }
        }

        /// <summary>
        /// Stores the value under the constant's Name, replacing any earlier value for that name;
        /// int literals such as 1 are widened to ulong by the callers' arguments.
        /// </summary>
        private void AddProperty(Metrics.GameEventConstants.GameEventConstantName propertyName, ulong value)
        {
            properties[propertyName.Name] = value;
        }
    }
}
