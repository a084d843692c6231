/*
 * Turns game events reported through the Fire methods into signals on the shared Zenject
 * SignalBus, and builds a spin-session record for each spin. Jackpot state arrives from subscribed
 * progressive-jackpot signals and from FireJackpotStatusUpdate, and FireSpinSuccess copies it into
 * the record it creates. Later calls, such as minigame endings, fanfare skips, slam stops and big
 * wins, annotate the open record. The record is sent as SpinSessionCompletedSignal from
 * FireGameBackToIdle, or from FireFreespinsCompleted in tumbling games. Bet configuration has to
 * arrive before any spin that builds a record, because the bet-index delta needs the available
 * bets and the base multiplier.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Frame.Purchases;
using Raltero.GameIntegration.MessageBus.GameToAppMessages;
using Raltero.Modules.Games;
using Raltero.Services.ProgressiveJackpot;
using Zenject;

namespace Modules.Game.Scripts.App
{
    public class GameAnalyticsService : IGameAnalyticsService
    {
        /// <summary>
        /// Used as the minigame id for the freespin events, and stamped on the record when a spin
        /// triggers freespins.
        /// </summary>
        private static readonly string FreespinsMinigameId = "freespins";
        private readonly SignalBus _signalBus;
        /// <summary>
        /// Batch size set by FireAutoSpinStarted. The next field counts the autospins that built a
        /// record outside a minigame.
        /// </summary>
        private int _totalAutospinSelected;
        private int _autospinUsed;
        /// <summary>
        /// Starting value of the current minigame plus every extra. For example, 10 freespins
        /// followed by FireFreespinsExtra(5) are reported as 15 when the minigame ends.
        /// </summary>
        private int _minigameValue;
        private DateTime _minigameStartTime;
        /// <summary>
        /// True from FireGameRequested until the next FireSpinSuccess.
        /// </summary>
        private bool _firstSpinInSession;
        /// <summary>
        /// Already multiplied by the base multiplier. _baseBet holds the multiplier itself rather
        /// than a bet amount.
        /// </summary>
        private long _defaultBet;
        private List<int> _availableBets;
        private long _baseBet;
        /// <summary>
        /// Previous total bet. It is reported as the old level in BetLevelChangedSignal.
        /// </summary>
        private long _currentBet;
        /// <summary>
        /// The open session record. Null when no record is pending.
        /// </summary>
        private SpinSessionCompletedSignal.SpinSessionData _spinSessionData;
        private bool _autospin;
        private bool _tournamentsIsLive;
        private bool _tournamentsIsEnabled;
        private int _enabledJackpotCategory;
        private bool _jackpotQualified;
        private long _jackpotWinAmount;
        private long _jackpotSeedValue;
        private string _jackpotType;
        /// <summary>
        /// Feature of the last FireMinigameBegin. It is stamped on the next record and then
        /// cleared.
        /// </summary>
        private string _minigameId;
        private int _betZoneIndex;
        /// <summary>
        /// Set by FireBetZoneUpdated and consumed by the next record. The zone index itself stays
        /// until it is replaced.
        /// </summary>
        private bool _gameHasBetZones;
        /// <summary>
        /// Set by FireTumblingGameStatus and cleared at idle. While set, free spins also build
        /// records, no BetPlacedSignal is sent from FireSpinSuccess, and the record is sent from
        /// FireFreespinsCompleted instead of at idle.
        /// </summary>
        private bool _isGameTumbling;
        /// <summary>
        /// While set, spins don't count against the autospin batch.
        /// </summary>
        private bool _isMiniGameActivated;

        public GameAnalyticsService( SignalBus signalBus )
        {
            _signalBus = signalBus;

            _signalBus.Subscribe<ProgressiveJackpotEnabledSignal>( s =>
            {
                _enabledJackpotCategory = s.IsJackpotEnabled ? 1 : 0;
                // A change in enablement clears the type. Only FireJackpotStatusUpdate, called
                // with no record open, sets it again.
                _jackpotType = null;
            } );

            _signalBus.Subscribe<ProgressiveJackpotQualifiedSignal>( s =>
                {
                    _jackpotQualified = s.IsQualifiedForJackpot;
                } );

            _signalBus.Subscribe<ProgressiveJackpotWinSignal>( s =>
                {
                    _jackpotWinAmount = s.JackpotAmountWin;
                } );

            _signalBus.Subscribe<ProgressiveJackpotNoWinSignal>( s =>
                {
                    // A no-win result zeroes both amount and seed, so records carry zeros until a
                    // new seed signal arrives.
                    _jackpotWinAmount = 0;
                    _jackpotSeedValue = 0;
                } );

            _signalBus.Subscribe<ProgressiveJackpotSeedValueSignal>( s =>
                {
                    _jackpotSeedValue = s.JackpotSeedValue;
                } );
        }

        public void FireGameRequested( string gameId, string from, string sessionId, int index )
        {
            _firstSpinInSession = true;
            _signalBus.Fire( new GameTriggeredSignal( gameId, from, sessionId, index ) );
        }

        public void FireGameStarted()
        {
            _autospin = false;
            // Entering or leaving a game drops any pending record without sending it.
            _spinSessionData = null;
            _signalBus.Fire( new GameEnteredSignal() );
        }

        public void FireGameExited()
        {
            _autospin = false;
            _spinSessionData = null;
            _signalBus.Fire( new GameClosedSignal() );
        }

        public void FireAutoSpinStarted( int numberOfSpinsRequested )
        {
            _autospin = true;
            _totalAutospinSelected = numberOfSpinsRequested;
            // The used count restarts with each batch.
            _autospinUsed = 0;
            _signalBus.Fire( new AutoSpinsBeginSignal( numberOfSpinsRequested ) );
        }

        public void FireAutoSpinDepleted( int totalAutoSpins )
        {
            _autospin = false;
            _signalBus.Fire( new AutoSpinsEndSignal( totalAutoSpins ) );
        }

        public void FireAutoSpinCancelled( int autospinsLeft )
        {
            _autospin = false;
            // Reports the batch size, the spins used and the spins left. For example, 20 selected
            // with 7 left gives 20, 13 and 7.
            _signalBus.Fire( new AutoSpinsCancelledSignal( _totalAutospinSelected,
                _totalAutospinSelected - autospinsLeft, autospinsLeft ) );
        }

        public void FireFreespinsBegin( int freespinsCount )
        {
            _minigameValue = freespinsCount;
            _minigameStartTime = DateTime.Now;
            _signalBus.Fire( new MinigameBeginSignal( FreespinsMinigameId,
                _minigameStartTime, freespinsCount ) );
        }

        public void FireMinigameBegin( string feature, int value=0)
        {
            _minigameValue = value;
            _minigameId = feature;
            _minigameStartTime = DateTime.Now;
            _signalBus.Fire( new MinigameBeginSignal( feature,
                _minigameStartTime, value ) );
            _isMiniGameActivated = true;
        }

        public void FireJackpotStatusUpdate( int enabledJackpotCategory, bool jackpotQualified, string jackpotType, long jackpotWin, long jackpotSeed )
        {
            // With a record open, the status is written into it and only the category is kept for
            // later records. With no record open, the values are stored and copied into the next
            // one.
            if ( _spinSessionData != null )
            {
                _spinSessionData.jackpotEnabled = enabledJackpotCategory;
                _spinSessionData.jackpotQualified = jackpotQualified;
                _spinSessionData.jackpotType = jackpotType;
                _spinSessionData.jackpotWinAmount = jackpotWin;
                _spinSessionData.jackpotSeedValue = jackpotSeed;
                _enabledJackpotCategory = enabledJackpotCategory;
            }
            else
            {
                _jackpotQualified = jackpotQualified;
                _jackpotType = jackpotType;
                _jackpotWinAmount = jackpotWin;
                _jackpotSeedValue = jackpotSeed;
            }
        }

        public void FireFreespinsCompleted( long totalWin, long bet )
        {
            if ( _spinSessionData != null )
            {
                _spinSessionData.minigame = FreespinsMinigameId;
                _spinSessionData.minigameStartTime = _minigameStartTime;
                // The freespin total win goes into the record as the minigame token total.
                _spinSessionData.minigameTotalTokens = totalWin;
                _spinSessionData.minigameEndtime = DateTime.Now;
            }
            _signalBus.Fire( new MinigameEndedSignal( FreespinsMinigameId, _minigameStartTime,
                DateTime.Now, bet, _minigameValue, totalWin ) );
            _signalBus.Fire( new MinigameRewardSignal( FreespinsMinigameId, bet, totalWin,
                _minigameStartTime, DateTime.Now ) );
            // Tumbling games send the record here, because FireGameBackToIdle skips sending while
            // tumbling.
            if ( _isGameTumbling && _spinSessionData != null )
            {
                _signalBus.Fire (new SpinSessionCompletedSignal (_spinSessionData));
                _spinSessionData = null;
            }
        }

        public void FireMinigameEnded( string feature, long tokensWon, long tokensUsed )
        {
            if ( _spinSessionData != null )
            {
                _spinSessionData.minigame = feature;
                _spinSessionData.minigameStartTime = _minigameStartTime;
                _spinSessionData.minigameEndtime = DateTime.Now;
                _spinSessionData.minigameTotalTokens = tokensWon;
                // Values are clamped at zero. For example, a batch of 10 with 4 used gives
                // selected 4, left 6 and total 10.
                _spinSessionData.autospinSelected = _autospinUsed > 0 ? _autospinUsed : 0;
                _spinSessionData.autospinLeft = _totalAutospinSelected - _autospinUsed > 0 ? _totalAutospinSelected - _autospinUsed : 0;
                _spinSessionData.autospinTotal = _totalAutospinSelected > 0 ? _totalAutospinSelected : 0;
            }
            _signalBus.Fire( new MinigameEndedSignal( feature, _minigameStartTime,
                DateTime.Now, tokensUsed, _minigameValue, tokensWon ) );
            _signalBus.Fire( new MinigameRewardSignal( feature, tokensUsed, tokensWon,
                _minigameStartTime, DateTime.Now ) );
            // Lets later autospins count toward the batch again.
            _isMiniGameActivated = false;
        }

        public void FireFreespinsExtra( int numFreeSpinsExtra )
        {
            _minigameValue += numFreeSpinsExtra;
            _signalBus.Fire( new MinigameExtraSignal( FreespinsMinigameId, numFreeSpinsExtra ) );
        }

        public void FireMinigameExtra(string feature, int valueAdded = 0)
        {
            _minigameValue += valueAdded;
            _signalBus.Fire( new MinigameExtraSignal( feature, valueAdded ) );
        }

        public void FireOutOfTokens( long totalBet, long userTokenBalance )
        {
            _signalBus.Fire( new OutOfTokensSignal( totalBet ) );
        }

        public void FirePaytableClicked( int change )
        {
            _signalBus.Fire( new PaytableClickedSignal( change ) );
        }

        public void FirePaytableOpened()
        {
            _signalBus.Fire( new PaytableOpenedSignal() );
        }

        public void FirePaytableClosed()
        {
            _signalBus.Fire( new PaytableClosedSignal() );
        }

        public void FireBetConfigurationReceived( long baseMinBet, long baseDefaultBet, long baseMaxBet, List<int> availableBets, long baseBetMultiplier )
        {
            // Bets are scaled by the multiplier. For example, min 1, default 5, max 100 with
            // multiplier 1000 fire 1000, 5000 and 100000, and the current bet resets to 5000.
            _defaultBet = baseDefaultBet*baseBetMultiplier;
            _availableBets = availableBets;
            _baseBet = baseBetMultiplier;
            _currentBet = _defaultBet;
            _signalBus.Fire( new BetConfigurationSignal( baseMinBet*baseBetMultiplier,
                _defaultBet, baseMaxBet*baseBetMultiplier ) );
        }

        public void FireBetChanged( long totalbet, int activePaylines )
        {
            // The signal carries the new bet, then the previous one, before the new bet is stored.
            _signalBus.Fire( new BetLevelChangedSignal( totalbet, _currentBet, activePaylines ) );
            _currentBet = totalbet;
        }

        public void FireSpinServiceFailed( int statusCode, string errorMsg )
        {
            _signalBus.Fire( new SpinServiceErrorSignal( statusCode, errorMsg ) );
        }

        public void FireBetZoneUpdated( int betZoneIndex )
        {
            _gameHasBetZones = true;
            _betZoneIndex = betZoneIndex;
        }

        public void FireTumblingGameStatus()
        {
            _isGameTumbling = true;
        }

        public void FireToggleWidgetBar(bool isHidden)
        {
            _signalBus.Fire(new SideWidgetBarToggleSignal(isHidden));
        }

        public void FireSpinSuccess( long totalBet, long win,
            GameSpinType spinType, BigWinType bigWinType, bool triggersFreespins )
        {
            // A free spin outside a tumbling game builds no record, so any open record stays in
            // place. SpinSuccessSignal is still fired for it.
            if ( spinType != GameSpinType.Free || _isGameTumbling )
            {
                _spinSessionData =
                    new SpinSessionCompletedSignal.SpinSessionData
                    {
                        totalBet = totalBet,
                        win = win,
                        defaultBet = _defaultBet,
                        defaultBetDelta = GetBetIndexDelta( totalBet ),
                        bigWin = bigWinType != BigWinType.None,
                        autospin = _autospin,
                        minigame = _minigameId,
                        firstSpinInSession = _firstSpinInSession,
                        tournamentsIsLive = _tournamentsIsLive,
                        tournamentsIsEnabled = _tournamentsIsEnabled,
                        jackpotEnabled = _enabledJackpotCategory,
                        jackpotQualified = _jackpotQualified,
                        jackpotWinAmount = _jackpotWinAmount,
                        betZoneIndex = _betZoneIndex,
                        jackpotType = _jackpotType,
                        jackpotSeedValue = _jackpotSeedValue,
                        hasBetZones = _gameHasBetZones,
                    };

                // Bet-zone presence and minigame id apply to one record only.
                _gameHasBetZones = false;
                _minigameId = null;

                if ( triggersFreespins )
                {
                    _spinSessionData.minigame = FreespinsMinigameId;
                }

                if ( _spinSessionData.bigWin )
                {
                    _spinSessionData.winType = bigWinType.ToString();
                }

                // For example, the third counted spin of a 10-spin batch records selected 3, left
                // 7 and total 10.
                if ( _autospin && !_isMiniGameActivated )
                {
                    _autospinUsed++;
                    _spinSessionData.autospinSelected = _autospinUsed;
                    _spinSessionData.autospinLeft = _totalAutospinSelected - _autospinUsed;
                    _spinSessionData.autospinTotal = _totalAutospinSelected;
                }

                if ( !_isGameTumbling )
                {
                    _signalBus.Fire (new BetPlacedSignal (totalBet));
                }
            }

            // Carries whatever record is open, which is null when the first spin is a free spin in
            // a non-tumbling game.
            if ( _firstSpinInSession )
            {
                _signalBus.Fire( new FirstSpinOfSessionSignal( _spinSessionData ) );
                _firstSpinInSession = false;
            }

            _signalBus.Fire( new SpinSuccessSignal( totalBet, win, spinType, bigWinType,
                triggersFreespins ) );
        }

        /// <summary>
        /// Converts both bets to multiplier units and compares their positions in the available
        /// list. For example, with list [1,2,5,10,20], multiplier 1000 and default 5000, a bet of
        /// 10000 gives index 3 minus 2, which is 1. A bet that isn't in the list gives null.
        /// Integer division truncates, so 2500 is looked up as 2.
        /// </summary>
        private int? GetBetIndexDelta( long totalBet )
        {
            int betIndex = _availableBets.IndexOf( (int)( totalBet / _baseBet ) );
            int defaultIndex = _availableBets.IndexOf( (int)( _defaultBet / _baseBet ) );
            if ( betIndex == -1 || defaultIndex == -1 )
            {
                return null;
            }
            return betIndex - defaultIndex;
        }

        public void FireBetPlaced( long totalBet )
        {
            _signalBus.Fire( new BetPlacedSignal (totalBet) );
        }

        public void FireGameBackToIdle()
        {
            // Non-tumbling games send the record here. The tumbling flag is cleared each time, so
            // it must be reported again for the next round.
            if (!_isGameTumbling && _spinSessionData != null)
            {
                _signalBus.Fire (new SpinSessionCompletedSignal (_spinSessionData));
                _spinSessionData = null;
            }
            _isGameTumbling = false;
            _signalBus.Fire<GameIdleSignal>();
        }

        public void FireFanfareSkipped()
        {
            // Only an open record is marked. The signal fires either way.
            if ( _spinSessionData != null )
            {
                _spinSessionData.skipFanfare = true;
            }
            _signalBus.Fire<BigWinSkippedSignal>();
        }

        public void FireSlamStopRequested()
        {
            if ( _spinSessionData != null )
            {
                _spinSessionData.slamStop = true;
            }
            _signalBus.Fire<SlamStopSignal>();
        }

        public void FireBingoPaused( bool pause )
        {
            _signalBus.Fire( new BingoPausedSignal( pause ) );
        }

        public void FireBingoSpeedChange( int gameSpeed, int change )
        {
            _signalBus.Fire( new BingoSpeedChangedSignal( gameSpeed, change ) );
        }

        public void FireBingoExtraBallsPurchaseBegin( IStoreProduct product )
        {
            // The store price is converted to float for the signal.
            _signalBus.Fire( new BoostPurchaseBeginSignal( isSingleDaub: false, isExtraDaub: false, isExtraBalls: true, product.Sku, Convert.ToSingle(product.Price.amount), null ) );
        }

        public void FireBingoExtraBallsPurchaseSuccess( IStoreProduct product, string transactionId )
        {
            _signalBus.Fire( new BoostPurchaseSuccessSignal( isSingleDaub: false, isExtraDaub: false, isExtraBalls: true, product.Sku, Convert.ToSingle(product.Price.amount), transactionId, null ) );
        }

        public void FireBingoExtraBallsPurchaseFail( IStoreProduct product, string error )
        {
            _signalBus.Fire( new BoostPurchaseFailSignal( isSingleDaub: false, isExtraDaub: false, isExtraBalls: true, error, product.Sku, Convert.ToSingle(product.Price.amount), null ) );
        }

        public void FireBingoExtraBallsPurchaseCancel( IStoreProduct product )
        {
            _signalBus.Fire( new BoostPurchaseCancelSignal( isSingleDaub: false, isExtraDaub: false, isExtraBalls: true, product.Sku, Convert.ToSingle(product.Price.amount), null ) );
        }

        public void FireBingoSessionStarted( bool ftue, long tokensWagered, long betsPerCard, int bingoCardsPlayed, int startSpeed )
        {
            // Extra-pattern, bonus-pattern, wild-ball and combo flags are fixed at false.
            _signalBus.Fire( new BingoGameStartedSignal( (ulong)tokensWagered, (ulong)betsPerCard, bingoCardsPlayed, isExtraPattern: false, isBonusPattern: false, isWildBall: false, isComboSelected: false, startSpeed: startSpeed ) );
        }

        public void FireBingoResult( int bingoCount, int megaBingoCount, long winnings, long bet, int numberCards, int bonusBalls, int extraBalls, int extraBallsPurchases, int completedDaubs, int missedDaubs, int startSpeed, int endSpeed )
        {
            // The per-card bet is the integer quotient of bet and card count, so numberCards must
            // be nonzero. For example, 1000 over 4 cards gives 250. Total bingos equal bingoCount,
            // and double and triple bingos are fixed at 0.
            _signalBus.Fire( new BingoGamePlayedSignal( (ulong)winnings, (ulong)bet, (ulong)( bet / numberCards ), numberCards, extraBallsPurchases, wildBalls: false, bonusPatterns: false, extraPatterns: false, comboPack: false, rockets: 0, singleBingo: bingoCount, doubleBingo: 0, tripleBingo: 0, megaBingo: megaBingoCount, totalBingos: bingoCount, bonusBalls, extraBalls, completedDaubs, missedDaubs, endSpeed ) );
        }

        public void FirePokerRoundStarted( long bet, Dictionary<string, object> stats = null )
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            if ( stats != null )
            {
                dictionary.AddAllKVPFrom( (IDictionary<string, object>)stats );
            }
            _signalBus.Fire( new PokerRoundStartSignal( bet ) );
        }

        public void FirePokerRoundFinished( long bet, long coinsRewarded, string hand, Dictionary<string, object> stats = null )
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            if ( stats != null )
            {
                dictionary.AddAllKVPFrom( (IDictionary<string, object>)stats );
            }
            _signalBus.Fire( new PokerRoundOverSignal( bet, coinsRewarded, hand ) );
        }

        public void FirePokerDoubled( long bet, long coinsRewarded, string cardShown, string cardSelected, Dictionary<string, object> stats = null )
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            if ( stats != null )
            {
                dictionary.AddAllKVPFrom( (IDictionary<string, object>)stats );
            }
            _signalBus.Fire( new PokerDoubleGameSignal( bet ) );
        }

        public void FirePokerDoubleNoThanks( long bet, long coinsRewarded, string hand, Dictionary<string, object> stats = null )
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            if ( stats != null )
            {
                dictionary.AddAllKVPFrom( (IDictionary<string, object>)stats );
            }
            _signalBus.Fire( new PokerDoubleNoThanksSignal( bet ) );
        }

        public void FirePokerSpeedChange( int gameSpeed, int change, Dictionary<string, object> stats = null )
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            if ( stats != null )
            {
                dictionary.AddAllKVPFrom( (IDictionary<string, object>)stats );
            }
            _signalBus.Fire( new PokerSpeedChangedSignal( gameSpeed, change ) );
        }

        public void FirePokerBetChange( long selectedBet, long previousBet, Dictionary<string, object> stats = null )
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            if ( stats != null )
            {
                dictionary.AddAllKVPFrom( (IDictionary<string, object>)stats );
            }
            _signalBus.Fire( new PokerBetChangedSignal( selectedBet, previousBet ) );
        }

        public void FireDynamicMathModelSignal( string abTestName, string testLegName )
        {
            _signalBus.Fire( new DynamicMathModelSignal( abTestName, testLegName ) );
        }

        public void FireStartingBetSignal( long startingBet, long coinsBalance, long defaultBet, string defaultBetReason, string slotBetCategory )
        {
            _signalBus.Fire( new StartingBetSignal( startingBet, coinsBalance, defaultBet, defaultBetReason, slotBetCategory ) );
        }

        public void FireBigWinAwarded( long bet, long win, string nameOfTier )
        {
            if ( _spinSessionData != null )
            {
                // A tier name given here replaces the enum name set by FireSpinSuccess as the win
                // type.
                _spinSessionData.bigWin = true;
                _spinSessionData.winType = nameOfTier;
            }
            _signalBus.Fire( new BigWinAwardedSignal( bet, win, nameOfTier ) );
        }
    }
}
