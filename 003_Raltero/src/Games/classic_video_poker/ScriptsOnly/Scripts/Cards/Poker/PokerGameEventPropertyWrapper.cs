/*
 * Builds the analytics property map for each poker event and hands it to the injected
 * IGameAnalyticsService. Callers first set the nullable round fields (tokens wagered and won, hand
 * result, double-up outcome and cards), then call a Send method. Each Send method clears the
 * single shared dictionary, fills it through AddProperty and SetProperties, and fires the matching
 * service call. Init must have run through Zenject injection before any Send method is called. The
 * same dictionary instance is passed on every call, so a receiver that keeps the reference will
 * see it emptied and refilled by the next Send.
 */
using System.Collections.Generic;
using Modules.Game.Scripts.App;
using Zenject;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Generic;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker
{
    public class PokerGameEventPropertyWrapper
    {
        /// <summary>
        /// Most round fields are skipped while null rather than reported; the exception is the
        /// double-up card and rank fields, which are sent as 0 when null.
        /// </summary>
        public ulong? TokensWagered { get; set; }
        public ulong? TokensWon { get; set; }
        public PokerHandResult? HandResult { get; set; }
        public bool? WinningHand { get; set; }
        public bool? WonDoubleGame { get; set; }
        public bool? WinOut { get; set; }
        public DoubleResultType? DoubleResult { get; set; }
        public Cards.Generic.Cards? MyCard { get; set; }
        public CardRank? MyRank { get; set; }
        public Cards.Generic.Cards? YourCard { get; set; }
        public CardRank? YourRank { get; set; }

        private IGameAnalyticsService _gameAnalyticsService;
        /// <summary>
        /// Keyed by each constant's Name and reused across all Send calls.
        /// </summary>
        private Dictionary<string, object> properties = new Dictionary<string, object>();

        [Inject]
        public void Init(IGameAnalyticsService gameAnalyticsService)
        {
            _gameAnalyticsService = gameAnalyticsService;
        }
        
        /// <summary>
        /// Writes the same win amount under several total keys. It also adds a 1 or 0 win flag, the
        /// multiplier and, when the win exceeds the wager, a profit flag.
        /// </summary>
        private void HandleTokensWon(ulong tokensWon)
        {
            AddProperty(GameEventGenericProperties.CurrentTokensWon, tokensWon);
            AddProperty(GameEventGenericProperties.TokensWon, tokensWon);
            AddProperty(GameEventGenericProperties.CurrentGameTokensWon, tokensWon);
            AddProperty(GameEventGenericProperties.GameTokensWon, tokensWon);
            AddProperty(GameEventGenericProperties.ConsecutiveTokensWon, tokensWon);
            AddProperty(GameEventCardProperties.ConsecutiveWinningHands, tokensWon > 0 ? 1UL : 0UL);
            // The multiplier is tokensWon / TokensWagered times 10, truncated: 25 won on 10
            // wagered gives 25, and 5 won on 10 gives 5. A null or zero wager gives 0, because the
            // lifted > comparison is then false.
            AddProperty(GameEventGenericProperties.CurrentMultiplier,
                TokensWagered > 0 ? (ulong) (tokensWon / (float) TokensWagered * 10f) : 0UL);
            // Only a win larger than the stake counts as profit; winning back exactly the wager,
            // for example 10 on 10, adds nothing.
            if (tokensWon > 0 && TokensWagered != null && tokensWon > TokensWagered)
            {
                AddProperty(GameEventCardProperties.WinningHandsProfit, 1UL);
            }
        }

        /// <summary>
        /// Reports the hand as played with a 1 and includes the wager and any win in the same map.
        /// </summary>
        public void SendDealEvent()
        {
            properties.Clear();
            
            AddProperty(GameEventCardProperties.HandsPlayed, 1UL);

            if (TokensWagered != null)
            {
                AddProperty(GameEventGenericProperties.CurrentTokensWagered, TokensWagered.Value);
                AddProperty(GameEventGenericProperties.TokensWagered, TokensWagered.Value);
                AddProperty(GameEventGenericProperties.CurrentGameTokensWagered, TokensWagered.Value);
                AddProperty(GameEventGenericProperties.GameTokensWagered, TokensWagered.Value);
            }

            if (TokensWon != null)
            {
                HandleTokensWon(TokensWon.Value);
            }
            
            SetProperties();
            
            // TokensWagered must be set here, because the explicit cast of a null ulong? throws
            // InvalidOperationException.
            _gameAnalyticsService.FirePokerRoundStarted((long) TokensWagered, properties);
        }

        /// <summary>
        /// Leaves the shared dictionary untouched; only the bet and a fixed second argument are
        /// sent.
        /// </summary>
        public void SendOutOfTokensEvent(long bet)
        {
            _gameAnalyticsService.FireOutOfTokens(bet, -1L);
        }
        
        /// <summary>
        /// Builds the same map as SendDealEvent except that no HandsPlayed entry is written. The
        /// same null-wager cast rule applies at the service call.
        /// </summary>
        public void SendRoundOverEvent(long winnings, string hand)
        {
            properties.Clear();
            
            if (TokensWagered != null)
            {
                AddProperty(GameEventGenericProperties.CurrentTokensWagered, TokensWagered.Value);
                AddProperty(GameEventGenericProperties.TokensWagered, TokensWagered.Value);
                AddProperty(GameEventGenericProperties.CurrentGameTokensWagered, TokensWagered.Value);
                AddProperty(GameEventGenericProperties.GameTokensWagered, TokensWagered.Value);
            }

            if (TokensWon != null)
            {
                HandleTokensWon(TokensWon.Value);
            }
            
            SetProperties();
            
            _gameAnalyticsService.FirePokerRoundFinished((long) TokensWagered, winnings, hand, properties);
        }
        
        /// <summary>
        /// Builds the same map as SendRoundOverEvent; only the fired service method differs.
        /// </summary>
        public void SendDoubleNoThanksEvent(long winnings, string hand)
        {
            properties.Clear();
            
            if (TokensWagered != null)
            {
                AddProperty(GameEventGenericProperties.CurrentTokensWagered, TokensWagered.Value);
                AddProperty(GameEventGenericProperties.TokensWagered, TokensWagered.Value);
                AddProperty(GameEventGenericProperties.CurrentGameTokensWagered, TokensWagered.Value);
                AddProperty(GameEventGenericProperties.GameTokensWagered, TokensWagered.Value);
            }

            if (TokensWon != null)
            {
                HandleTokensWon(TokensWon.Value);
            }
            
            SetProperties();
            
            _gameAnalyticsService.FirePokerDoubleNoThanks((long) TokensWagered, winnings, hand, properties);
        }
        
        /// <summary>
        /// Clearing and then calling SetProperties still reports winning-hand, multiplier and
        /// hand-result entries, drawn from whatever round fields are currently set.
        /// </summary>
        public void SendSpeedChangeEvent(int gameSpeed, int change)
        {
            properties.Clear();
            SetProperties();
            _gameAnalyticsService.FirePokerSpeedChange(gameSpeed, change, properties);
        }
        
        /// <summary>
        /// As with the speed change, the map also carries entries from the current round fields,
        /// not only bet data.
        /// </summary>
        public void SendBetChangeEvent(long selectedBet, long previousBet)
        {
            properties.Clear();
            SetProperties();
            _gameAnalyticsService.FirePokerBetChange(selectedBet, previousBet, properties);
        }

        /// <summary>
        /// Reports a double-up round. Wagers and wins go to the Minigame keys rather than the Game
        /// keys, and HandleTokensWon is not used, so no consecutive-win or profit entries are
        /// written here.
        /// </summary>
        public void SendDoubleGameEvent()
        {
            properties.Clear();
            
            AddProperty(GameEventCardProperties.TimesDoubled, 1UL);
            if (TokensWagered != null)
            {
                AddProperty(GameEventGenericProperties.CurrentTokensWagered, TokensWagered.Value);
                AddProperty(GameEventGenericProperties.TokensWagered, TokensWagered.Value);
                AddProperty(GameEventGenericProperties.CurrentMinigameTokensWagered, TokensWagered.Value);
                AddProperty(GameEventGenericProperties.MinigameTokensWagered, TokensWagered.Value);
            }

            if (TokensWon != null)
            {
                AddProperty(GameEventGenericProperties.CurrentTokensWon, TokensWon.Value);
                AddProperty(GameEventGenericProperties.TokensWon, TokensWon.Value);
                AddProperty(GameEventGenericProperties.CurrentMinigameTokensWon, TokensWon.Value);
                AddProperty(GameEventGenericProperties.MinigameTokensWon, TokensWon.Value);
            }

            // WonDoubleGame is a fallback read only when DoubleResult is absent; when both are
            // set, DoubleResult alone decides the counters.
            if (DoubleResult == null && WonDoubleGame != null)
            {
                if (WonDoubleGame.Value)
                {
                    AddProperty(GameEventCardProperties.SuccessfulDoubles, 1UL);
                    AddProperty(GameEventCardProperties.ConsecutiveDoubles, 1UL);
                }
                else
                {
                    AddProperty(GameEventCardProperties.ConsecutiveDoubles, 0UL);
                    AddProperty(GameEventCardProperties.UnsuccessfulDoubles, 1UL);
                }
            }

            // A true WinOut adds a MaxDoubles count, independently of the win or loss branches.
            if (WinOut != null && WinOut.Value)
            {
                AddProperty(GameEventCardProperties.MaxDoubles, 1UL);
            }
            
            if (DoubleResult != null)
            {
                // Enum fields are reported as their numeric values, and a missing card or rank is
                // sent as 0.
                AddProperty(GameEventCardProperties.CurrentDoubleResult, (ulong) DoubleResult);
                AddProperty(GameEventCardProperties.CurrentDoubleMyCard, MyCard != null ? (ulong) MyCard : 0UL);
                AddProperty(GameEventCardProperties.CurrentDoubleMyRank, MyRank != null ? (ulong) MyRank : 0UL);
                AddProperty(GameEventCardProperties.CurrentDoubleYourCard, YourCard != null ? (ulong) YourCard : 0UL);
                AddProperty(GameEventCardProperties.CurrentDoubleYourRank, YourRank != null ? (ulong) YourRank : 0UL);
                
                switch (DoubleResult)
                {
                    case DoubleResultType.Win:
                        AddProperty (GameEventCardProperties.SuccessfulDoubles, 1UL);
                        AddProperty (GameEventCardProperties.ConsecutiveDoubles, 1UL);
                        break;
                    case DoubleResultType.Lose:
                        AddProperty (GameEventCardProperties.UnsuccessfulDoubles, 1UL);
                        AddProperty (GameEventCardProperties.ConsecutiveDoubles, 0UL);
                        AddProperty (GameEventCardProperties.LosingDoubles, 1UL);
                        break;
                    // A push counts as unsuccessful and breaks the doubling streak, like a loss,
                    // but is tallied under PushDoubles instead of LosingDoubles.
                    case DoubleResultType.Push:
                        AddProperty (GameEventCardProperties.UnsuccessfulDoubles, 1UL);
                        AddProperty (GameEventCardProperties.ConsecutiveDoubles, 0UL);
                        AddProperty (GameEventCardProperties.PushDoubles, 1UL);
                        break;
                }
            }
            
            SetProperties();
            
            // Both TokensWagered and TokensWon must be non-null here, since each explicit cast
            // from ulong? throws InvalidOperationException on null. Missing cards are sent as
            // empty strings.
            _gameAnalyticsService.FirePokerDoubled((long) TokensWagered, (long) TokensWon, 
                YourCard != null ? YourCard.ToString() : string.Empty, 
                MyCard != null ? MyCard.ToString() : string.Empty, properties);
        }

        /// <summary>
        /// Adds the entries that every event builds from the round fields. It runs after the
        /// event-specific entries, so any key it writes replaces an earlier value under that key.
        /// </summary>
        private void SetProperties()
        {
            if (WinningHand != null && WinningHand.Value)
            {
                AddProperty(GameEventCardProperties.WinningHands, 1UL);
            }

            // Recomputes the multiplier with the formula used in HandleTokensWon. In the deal,
            // round-over and no-thanks events this rewrites the same value; in the other events it
            // is the only source of this entry.
            if (TokensWon != null && TokensWagered != null)
            {
                AddProperty(GameEventGenericProperties.CurrentMultiplier,
                    TokensWagered > 0 ? (ulong) (TokensWon / (float) TokensWagered * 10f) : 0UL);
            }

            // A null or None result produces no hand entries. CurrentHandResult carries the enum's
            // numeric value, and the switch adds a 1 under the matching result key. A result
            // outside the listed cases leaves handType null, so only CurrentHandResult is written.
            if (HandResult != null && HandResult != PokerHandResult.None)
            {
                GameEventConstantName handType = null;
                AddProperty(GameEventCardProperties.CurrentHandResult, (ulong) HandResult);
		
                switch (HandResult)
                {
                    case PokerHandResult.JacksOrBetter:
                        handType = GameEventCardProperties.ResultJacksOrBetter;
                        break;
                    case PokerHandResult.TwoPair:
                        handType = GameEventCardProperties.ResultTwoPair;
                        break;
                    case PokerHandResult.ThreeOfAKind:
                        handType = GameEventCardProperties.ResultThreeOfAKind;
                        break;
                    case PokerHandResult.FourOfAKind:
                        handType = GameEventCardProperties.ResultFourOfAKind;
                        break;
                    case PokerHandResult.Straight:
                        handType = GameEventCardProperties.ResultStraight;
                        break;
                    case PokerHandResult.Flush:
                        handType = GameEventCardProperties.ResultFlush;
                        break;
                    case PokerHandResult.FullHouse:
                            handType = GameEventCardProperties.ResultFullHouse;
                        break;
                    case PokerHandResult.StraightFlush:
                        handType = GameEventCardProperties.ResultStraightFlush;
                        break;
                    case PokerHandResult.FiveOfAKind:
                        handType = GameEventCardProperties.ResultFiveOfAKind;
                        break;
                    case PokerHandResult.WildRoyalFlush:
                        handType = GameEventCardProperties.ResultWildRoyalFlush;
                        break;
                    case PokerHandResult.RoyalFlush:
                        handType = GameEventCardProperties.ResultRoyalFlush;
                        break;
                }

                if (handType != null)
                {
                    AddProperty(handType, 1UL);
                }
            }
        }
        
        /// <summary>
        /// Indexer assignment overwrites an existing key, so repeated writes keep the last value
        /// instead of throwing.
        /// </summary>
        private void AddProperty(GameEventConstantName propertyName, ulong value)
        {
            properties[propertyName.Name] = value;
        }
    }
}
