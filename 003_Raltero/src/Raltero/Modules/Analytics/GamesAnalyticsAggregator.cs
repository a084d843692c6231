/*
 * Turns game and lobby signals raised on a Zenject SignalBus into analytics events sent to an
 * IAnalyticsService. The constructor subscribes one handler per signal type. Each handler builds a
 * datapoint dictionary from the general data aggregator, adds fields for its event, and forwards
 * an AnalyticSignal made of group, code, subcode and data. Handlers rely on state written by
 * earlier signals: SublobbyRequested and GameRequested choose the event group and start the load
 * timer, and GameRequested also stores the tile number that later game handlers reuse. GameClosed
 * resets the tile number to -1 and empties the common game data exposed through
 * GetGamesCommonDatapoints.
 */
using System;
using System.Collections.Generic;
using Frame.Analytics;
using Raltero.Modules.Games;
using Raltero.Modules.Rewards;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics
{
    /// <summary>
    /// Holds analytics state only for the sublobby and game requested most recently. State is not
    /// kept per game, so a second GameRequested overwrites the group, tile number and load timer of
    /// the first.
    /// </summary>
    public class GamesAnalyticsAggregator: IGamesAnalyticsAggregator
    {
        private readonly SignalBus _bus;
        /// <summary>
        /// Supplies the app location, general, balance, progression and jackpot datapoint groups
        /// that outgoing events start from; the handlers only add keys on top of what it returns.
        /// </summary>
        private readonly GeneralDataAnalyticsAggregator _generalDataAggregator;
        private readonly IAnalyticsService _analyticsService;
        private readonly GameConfigurationHelper _gameConfigHelper;

        /// <summary>
        /// Start moments, in seconds from Time.realtimeSinceStartup, of a game load, a sublobby
        /// load and a boost purchase. Unity's realtimeSinceStartup is not affected by the time
        /// scale. Each value stays 0 until its start signal arrives, so an end signal with no start
        /// measures from application startup.
        /// </summary>
        private float _gameRequestedTimeStamp = 0f;
        private float _sublobbyRequestedTimeStamp = 0f;
        private float _purchaseTimeStamp = 0f;

        /// <summary>
        /// Tile from the last GameTriggeredSignal, added as tile_number to most game events. It
        /// starts at 0, and GameClosed sets it to -1, so events that arrive after a close report -1
        /// until the next request.
        /// </summary>
        private int _tileNumber = 0;

        /// <summary>
        /// Game name, origin and session id of the current game. GameRequested rebuilds it as a new
        /// dictionary and GameClosed empties it in place. It is exposed through
        /// GetGamesCommonDatapoints and is not merged into the events this class sends.
        /// </summary>
        private Dictionary<string, object> _gamesCommonData = new Dictionary<string, object>();
        /// <summary>
        /// Origin of the current sublobby visit, rebuilt on each SublobbyRequested and merged into
        /// the lobby TRIGGER and ENTER events through GetSublobbiesDataPoints.
        /// </summary>
        private Dictionary<string, object> _sublobbiesCommonData = new Dictionary<string, object>();

        /// <summary>
        /// Event group names passed as the first AnalyticSignal argument. The sublobby and game
        /// switches choose among them, with SlotsEventGroup as the fallback for any sublobby they
        /// do not recognise.
        /// </summary>
        private const string SlotsEventGroup = "SLOT";
        private const string CardsEventGroup = "CARDS";
        private const string VideoBingoEventGroup = "BINGO";
        private const string LobbyEventCode = "LOBBY";
        private const string CalneVelEventGroup = "MBINGO";
        /// <summary>
        /// Datapoint keys shared by several handlers. Datapoints are added with Dictionary.Add,
        /// which throws ArgumentException on a duplicate key, so these keys must not already be
        /// among the keys the aggregator returns.
        /// </summary>
        private const string TileNumberKey = "tile_number";
        private const string CoinsUsedKey = "coins_used";
        private const string SelectedBetKey = "selected_bet";
        private const string PreviousBetKey = "previous_bet";
        private const string SpeedLevelKey = "speed_level";
        private const string SpeedChangeKey = "speed_change";
        private const string CoinsGainedKey = "coins_gained";
        private const string HandKey = "hand";
        private const string IsSingleDaubKey = "isSingleDaub";
        private const string IsExtraDaubKey = "isExtraDaub";
        private const string IsExtraBalls = "isExtraBalls";

        /// <summary>
        /// Groups chosen by the last SublobbyRequested and GameRequested. Both are null until those
        /// handlers run, and later lobby or game events are tagged with whichever value was stored
        /// last.
        /// </summary>
        private string _currentGameEventGroup;
        private string _currentSublobbyEventGroup;

        /// <summary>
        /// Subscribes all handlers at construction. Events are reported as soon as the container
        /// creates this instance, and the state fields start at their initial values.
        /// </summary>
        public GamesAnalyticsAggregator (SignalBus bus, GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator, IAnalyticsService analyticsService, GameConfigurationHelper gameConfigHelper)
        {
            _bus = bus;
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _analyticsService = analyticsService;
            _gameConfigHelper = gameConfigHelper;

            // In the lobby flow, TRIGGER must come before ENTER so that the group and the load
            // timer belong to the same visit. REWARD reuses the sublobby group.
            _bus.Subscribe<SublobbyTriggeredSignal>(SublobbyRequested);
            _bus.Subscribe<SublobbyEnteredSignal>(SublobbyEntered);
            _bus.Subscribe<SublobbyRewardSignal>(SublobbyRewarded);
            // GameTriggeredSignal has to arrive first. It sets the group, tile number and timer
            // that every other game handler reads, including the slot, bingo and poker handlers
            // below.
            _bus.Subscribe<GameTriggeredSignal>(GameRequested);
            _bus.Subscribe<GameEnteredSignal>(GameEntered);
            _bus.Subscribe<GameClosedSignal>(GameClosed);
            _bus.Subscribe<OutOfTokensSignal>(OutOfTokens);
            _bus.Subscribe<BetConfigurationSignal>(BetConfiguration);
            _bus.Subscribe<BetLevelChangedSignal>(BetChanged);
            _bus.Subscribe<SpinSessionCompletedSignal>(SpinSessionCompleted);
            _bus.Subscribe<AutoSpinsBeginSignal>(AutoSpinsBegin);
            _bus.Subscribe<AutoSpinsEndSignal>(AutoSpinsEnd);
            _bus.Subscribe<AutoSpinsCancelledSignal>(AutoSpinsCancelled);
            _bus.Subscribe<MinigameBeginSignal>(MinigameBegin);
            _bus.Subscribe<MinigameEndedSignal>(MinigameEnded);
            _bus.Subscribe<MinigameExtraSignal>(MinigameExtra);
            _bus.Subscribe<MinigameRewardSignal>(MinigameReward);
            _bus.Subscribe<SpinServiceErrorSignal>(SpinServiceError);
            _bus.Subscribe<FirstSpinOfSessionSignal>(FirstSpinOfSession);
            _bus.Subscribe<PaytableOpenedSignal>(PaytableOpened);
            _bus.Subscribe<PaytableClickedSignal>(PaytableClick);
            _bus.Subscribe<PaytableClosedSignal>(PaytableClosed);

            _bus.Subscribe<BingoGameStartedSignal>(BingoGameStarted);

            _bus.Subscribe<BingoGamePlayedSignal>(BingoGamePlayed);
            _bus.Subscribe<BingoPausedSignal>(BingoPaused);
            _bus.Subscribe<BingoSpeedChangedSignal>(BingoSpeedChanged);
            _bus.Subscribe<BingoJackpotSignal>(BingoJackpotWon);
            // Dispatches the generic AnalyticSignal from the videobingo caller by its runtime
            // type. The explicit casts make overload resolution pick the caller versions of
            // BingoSpeedChanged and BingoPaused rather than the versions taking
            // BingoSpeedChangedSignal and BingoPausedSignal. Any other subtype is ignored.
            _bus.Subscribe<Raltero.Services.Analytics.AnalyticSignal>((signal) => 
            {
                if (signal is com.norvedor.videobingo.CallerSpeedAnalyticsSignal) {BingoSpeedChanged(signal as com.norvedor.videobingo.CallerSpeedAnalyticsSignal); } 
                else if (signal is com.norvedor.videobingo.CallerPauseAnalyticSignal) { BingoPaused(signal as com.norvedor.videobingo.CallerPauseAnalyticSignal); }
                else if (signal is com.norvedor.videobingo.ButtonClickAnalyticSignal) {  BingoButtonClicked(signal as com.norvedor.videobingo.ButtonClickAnalyticSignal); }
            });
            // BoostPurchaseBegin stores the timestamp that the success, fail and cancel handlers
            // subtract from, so it must be raised before them.
            _bus.Subscribe<BoostPurchaseBeginSignal>(BoostPurchaseBegin);
            _bus.Subscribe<BoostPurchaseSuccessSignal>(BoostPurchaseSuccess);
            _bus.Subscribe<BoostPurchaseFailSignal>(BoostPurchaseFail);
            _bus.Subscribe<BoostPurchaseCancelSignal>(BoostPurchaseCancel);

            // Video poker signals are reported under whichever group GameRequested chose, which is
            // CARDS when the game's sublobby is cards.
            _bus.Subscribe<PokerRoundStartSignal>(PokerRoundStart);
            _bus.Subscribe<PokerDoubleGameSignal>(PokerDouble);
            _bus.Subscribe<PokerDoubleNoThanksSignal>(PokerNoThanks);
            _bus.Subscribe<PokerSpeedChangedSignal>(PokerSpeedChanged);
            _bus.Subscribe<PokerBetChangedSignal>(PokerBetChanged);
            _bus.Subscribe<PokerRoundOverSignal>(PokerRoundOver);
        }

        /// <summary>
        /// Starts a lobby visit: stores the start time, replaces the sublobby common data with the
        /// origin, picks the group, and sends LOBBY/TRIGGER with the jackpot datapoints appended.
        /// </summary>
        private void SublobbyRequested (SublobbyTriggeredSignal signal)
        {
            _sublobbyRequestedTimeStamp = Time.realtimeSinceStartup;
            _sublobbiesCommonData = new Dictionary<string, object>
            {
                { "from_where", signal.FromWhere }
            };

            // The id is lowercased before matching, so "Bingo" gives BINGO, "Cards" gives CARDS,
            // and any other id falls to SLOT. This switch never yields MBINGO; only the game
            // switch does.
            switch (signal.SublobbyId.ToLower ()) {
            case "cards":
                    _currentSublobbyEventGroup = CardsEventGroup;
                    break;
            case "bingo":
                    _currentSublobbyEventGroup = VideoBingoEventGroup;
                    break;
                default: 
                    _currentSublobbyEventGroup = SlotsEventGroup;
                    break;
            }

            // The origin must be stored before this call, because GetSublobbiesDataPoints reads
            // _sublobbiesCommonData.
            var requestData = AnalyticDataUtils.ConcatData(GetSublobbiesDataPoints(), _generalDataAggregator.GetMillionaireMachineJackpotDataPoints());

            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentSublobbyEventGroup,
                    LobbyEventCode,
                    "TRIGGER",
                    requestData
                )
            );
        }

        private void SublobbyEntered (SublobbyEnteredSignal signal)
        {
            var sublobbyEnteredData = GetSublobbiesDataPoints();
            // Load time in whole milliseconds since the matching trigger. A request at 12.25 s and
            // entry at 13.5 s gives (13.5 - 12.25) * 1000 = 1250. FloorToInt drops fractions, so
            // 1250.9 would become 1250.
            sublobbyEnteredData.Add("load_ms", Mathf.FloorToInt((Time.realtimeSinceStartup - _sublobbyRequestedTimeStamp) * 1000));
            
          _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentSublobbyEventGroup,
                    LobbyEventCode,
                    "ENTER",
                    sublobbyEnteredData
                )
            );
        }

        /// <summary>
        /// Reports a machine reward collected in the lobby. It uses the game datapoints plus the
        /// jackpot datapoints and reports the balances as they will be once the reward is added.
        /// </summary>
        private void SublobbyRewarded(SublobbyRewardSignal signal)
        {
            var rewardData = AnalyticDataUtils.ConcatData(GetGamesDatapoints(), _generalDataAggregator.GetMillionaireMachineJackpotDataPoints());

            rewardData.Add("ui_element", "mmachine_collect");
            rewardData.Add("game_name", signal.GameId);
            rewardData.Add(CoinsGainedKey, signal.CoinsGained);
            rewardData.Add("mmachine_gained", signal.MedallionsGained);
            // coins_balance and mmachine_balance must already be present and hold boxed long
            // values, because unboxing to long accepts no other numeric type. With a balance of
            // 1000 and 250 coins gained, the event reports 1250.
            rewardData["coins_balance"] = (long)rewardData["coins_balance"] + signal.CoinsGained;
            rewardData["mmachine_balance"] = (long)rewardData["mmachine_balance"] + signal.MedallionsGained;

            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentSublobbyEventGroup,
                    LobbyEventCode,
                    "REWARD",
                    rewardData
                )
            );
        }

        /// <summary>
        /// Starts a game session. It records the load timer and the tile, rebuilds the common game
        /// data, chooses the group from the machine config's sublobby, and sends TRIGGER with a
        /// null subcode.
        /// </summary>
        private void GameRequested(GameTriggeredSignal signal)
        {
            _gameRequestedTimeStamp = Time.realtimeSinceStartup;
            _tileNumber = signal.TileNumber;

            // A config with this GameId must exist. Find yields null when nothing matches, and the
            // Sublobby access below needs a real config.
            var gameConfig = _gameConfigHelper.MachineConfigs.Find(config => config.GameId == signal.GameId);

            _gamesCommonData = new Dictionary<string, object>
            {
                { "game_name", signal.GameId },
                { "from_where", signal.FromWhere },
                { "game_session", signal.SessionId },
            };
          
            // Bingo games are split further by name. A GameId containing "mondo" in any case, such
            // as "MondoParty" lowercased to "mondoparty", goes to MBINGO, and other bingo games go
            // to BINGO. Cards go to CARDS, and every other sublobby goes to SLOT.
            switch (gameConfig.Sublobby.ToLower ())
            {
                case "cards":
                    _currentGameEventGroup = CardsEventGroup;
                    break;
                case "bingo":
                    if(signal.GameId.ToLower().Contains("mondo"))
                        _currentGameEventGroup = CalneVelEventGroup;
                    else
                        _currentGameEventGroup = VideoBingoEventGroup;
                    break;
                default:
                    _currentGameEventGroup = SlotsEventGroup;
                    break;
            }

            var datapoints = GetGamesDatapoints();
            datapoints.Add(TileNumberKey, _tileNumber);
          
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    "TRIGGER",
                    null,
                    datapoints
                )
            );
        }
        
        /// <summary>
        /// Sends ENTER with the load time since GameRequested, computed the same way as the
        /// sublobby load time, plus the stored tile.
        /// </summary>
        private void GameEntered(GameEnteredSignal signal)
        {
            var gameEnteredData = GetGamesDatapoints();
            gameEnteredData.Add("load_ms", Mathf.FloorToInt((Time.realtimeSinceStartup - _gameRequestedTimeStamp) * 1000));
            gameEnteredData.Add(TileNumberKey, _tileNumber);
            
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    "ENTER",
                    null,
                    gameEnteredData
                )
            );
        }
        
        private void GameClosed(GameClosedSignal signal)
        {
            var closeData = GetGamesDatapoints();
            // Clear empties the same dictionary object that GetGamesCommonDatapoints hands out, so
            // callers holding it see it empty. The next GameRequested allocates a fresh one
            // instead of refilling this one.
            _gamesCommonData.Clear();
            // The tile is added before the -1 reset, so CLOSE still reports the tile of the game
            // being closed.
            closeData.Add(TileNumberKey, _tileNumber);
            _tileNumber = -1;
          
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    "CLOSE",
                    null,
                    closeData
                )
            );
        }
        
        /// <summary>
        /// Reports an out-of-tokens event with the signal's total bet recorded as the selected bet.
        /// </summary>
        private void OutOfTokens(OutOfTokensSignal signal)
        {
            var outOfTokensData = GetGamesDatapoints();
            outOfTokensData.Add(SlotGameDataField.SelectedBet, signal.TotalBet);
            outOfTokensData.Add(TileNumberKey, _tileNumber);
          
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    "OUTOFTOKENS",
                    null,
                    outOfTokensData
                )
            );
        }

        /// <summary>
        /// Reports the current game's bet range, with the default, minimum and maximum bet taken
        /// from the signal.
        /// </summary>
        private void BetConfiguration(BetConfigurationSignal signal)
        {
            var betConfigData = GetGamesDatapoints();
            betConfigData.Add(SlotGameDataField.DefaultBet, signal.DefaultBet);
            betConfigData.Add(SlotGameDataField.MinBet, signal.MinBet);
            betConfigData.Add(SlotGameDataField.MaxBet, signal.MaxBet);
            betConfigData.Add(TileNumberKey, _tileNumber);
          
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    "CONFIGURATION",
                    null,
                    betConfigData
                )
            );
        }
        
        /// <summary>
        /// Sends BET/CHANGE for slots with the new and previous total bet and the active paylines.
        /// PokerBetChanged sends the same code pair, but its keys come from SelectedBetKey and
        /// PreviousBetKey rather than SlotGameDataField.
        /// </summary>
        private void BetChanged(BetLevelChangedSignal signal)
        {
            var betData = GetGamesDatapoints();
            betData.Add(SlotGameDataField.SelectedBet, signal.Totalbet);
            betData.Add(SlotGameDataField.PreviousBet, signal.PreviousBet);
            betData.Add(SlotGameDataField.ActivePaylines, signal.ActivePaylines);
            betData.Add(TileNumberKey, _tileNumber); 

            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    "BET",
                    "CHANGE",
                    betData
                )
            );
        }

        /// <summary>
        /// Sends SLOTSPIN with the spin payload built by ProcessSpinData, the same payload
        /// FirstSpinOfSession sends as FIRSTSPIN.
        /// </summary>
        private void SpinSessionCompleted(SpinSessionCompletedSignal signal)
        {
            var spinData = ProcessSpinData(signal.SpinData);
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    "SLOTSPIN",
                    null,
                    spinData
                )
            );
        }
        
        
        /// <summary>
        /// Builds the datapoints for one spin. Fixed fields are always present. Big-win, feature,
        /// autospin and bet-zone fields appear only when their flag or value is set, so consumers
        /// must treat those keys as optional.
        /// </summary>
        private Dictionary<string, object> ProcessSpinData(SpinSessionCompletedSignal.SpinSessionData spinData)
        {
            var processedData = GetGamesDatapoints();
            // Coins gained include minigame winnings. A win of 500 with 200 minigame tokens
            // reports 700, while coins_used and the selected bet both carry totalBet.
            processedData.Add(CoinsGainedKey, spinData.win + spinData.minigameTotalTokens);
            processedData.Add(CoinsUsedKey, spinData.totalBet);
            processedData.Add(SlotGameDataField.SelectedBet, spinData.totalBet);
            processedData.Add(SlotGameDataField.DefaultBet, spinData.defaultBet);
            processedData.Add(SlotGameDataField.DefaultBetDelta, spinData.defaultBetDelta);
            // Tournament and jackpot qualification flags are sent as 1 or 0, while jackpot_enabled
            // is passed through with its own type.
            processedData.Add("tournament_live", spinData.tournamentsIsLive ? 1 : 0);
            processedData.Add("tournament_enabled", spinData.tournamentsIsEnabled ? 1 : 0);
            processedData.Add("jackpot_enabled", spinData.jackpotEnabled);
            processedData.Add("qualify_jackpot", spinData.jackpotQualified ? 1 : 0);
            processedData.Add("win_from_jackpot", spinData.jackpotWinAmount);
            processedData.Add("seed_value_of_jackpotwin", spinData.jackpotSeedValue);
            processedData.Add("jackpot_type_won", spinData.jackpotType);
            processedData.Add(TileNumberKey, _tileNumber);

            // These keys are added only for big wins, so an ordinary spin has neither the big-win
            // flag nor a win tier name.
            if (spinData.bigWin)
            {
                processedData.Add(SlotGameDataField.IsBigWin, spinData.bigWin);
                processedData.Add(SlotGameDataField.WinTierName, spinData.winType);
            }
          
            // A non-null minigame id marks a spin that triggered a feature. Its start and end
            // times are converted to UTC and written with the "o" round-trip format, which gives
            // ISO 8601 text ending in Z.
            if (spinData.minigame != null)
            {
                processedData.Add(SlotGameDataField.Feature, true);
                processedData.Add(SlotGameDataField.FeatureId, spinData.minigame);
                processedData.Add(SlotGameDataField.FeatureStartTime, spinData.minigameStartTime.ToUniversalTime().ToString("o"));
                processedData.Add(SlotGameDataField.FeatureEndTime, spinData.minigameEndtime.ToUniversalTime().ToString("o"));
                processedData.Add(SlotGameDataField.FeatureTotal, spinData.minigameTotalTokens);
            }
          
            // Autospin counters are copied from the spin data as reported and are added only when
            // autospin is set.
            if (spinData.autospin)
            {
                processedData.Add(SlotGameDataField.AutospinSelected, spinData.autospinSelected);
                processedData.Add(SlotGameDataField.AutospinTotal, spinData.autospinTotal);
                processedData.Add(SlotGameDataField.AutospinLeft, spinData.autospinLeft);
            }

            // betsize_tier carries the bet-zone index and is present only when the spin data says
            // the game has bet zones.
            if (spinData.hasBetZones) {
                processedData.Add("betsize_tier", spinData.betZoneIndex);
            }

            // These three fields are added on every spin regardless of the flags above: slam stop,
            // skipped fanfare, and whether this was the session's first spin.
            processedData.Add(SlotGameDataField.IsSlamStop, spinData.slamStop);
            processedData.Add(SlotGameDataField.SkipFanfare, spinData.skipFanfare);
            processedData.Add(SlotGameDataField.IsFirstSessionSpin, spinData.firstSpinInSession);
            return processedData;
        }

        /// <summary>
        /// At the start nothing has been played, so total and left both equal the requested count
        /// and selected is 0. A request of 25 spins gives total 25, left 25, selected 0.
        /// </summary>
        private void AutoSpinsBegin(AutoSpinsBeginSignal signal)
        {
            var autoSpinData = GetGamesDatapoints();
            autoSpinData.Add(SlotGameDataField.AutospinTotal, signal.NumberOfSpinsRequested);
            autoSpinData.Add(SlotGameDataField.AutospinLeft, signal.NumberOfSpinsRequested);
            autoSpinData.Add(SlotGameDataField.AutospinSelected, 0);
            autoSpinData.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    SlotGameEventCode.AutoSpin,
                    "BEGIN",
                    autoSpinData
                )
            );
        }
        
        /// <summary>
        /// At a normal end, selected and total both equal TotalAutoSpins and left is 0, so 25 spins
        /// gives selected 25, total 25, left 0.
        /// </summary>
        private void AutoSpinsEnd(AutoSpinsEndSignal signal)
        {
            var autoSpinData = GetGamesDatapoints();
            autoSpinData.Add(SlotGameDataField.AutospinSelected, signal.TotalAutoSpins);
            autoSpinData.Add(SlotGameDataField.AutospinLeft, 0);
            autoSpinData.Add(SlotGameDataField.AutospinTotal, signal.TotalAutoSpins);
            autoSpinData.Add(TileNumberKey, _tileNumber); 
          
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    SlotGameEventCode.AutoSpin,
                    "END",
                    autoSpinData
                )
            );
        }

        /// <summary>
        /// A cancel reports the used and left counts exactly as the signal gives them; the code
        /// does not check that they add up to the total.
        /// </summary>
        private void AutoSpinsCancelled(AutoSpinsCancelledSignal signal)
        {
            var autoSpinData = GetGamesDatapoints();
            autoSpinData.Add(SlotGameDataField.AutospinTotal, signal.TotalAutoSpins);
            autoSpinData.Add(SlotGameDataField.AutospinSelected, signal.AutospinsUsed);
            autoSpinData.Add(SlotGameDataField.AutospinLeft, signal.AutospinsLeft);
            autoSpinData.Add(TileNumberKey, _tileNumber); 
          
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    SlotGameEventCode.AutoSpin,
                    "CANCEL",
                    autoSpinData
                )
            );
        }

        /// <summary>
        /// Reports a feature starting, with its id, its value and its UTC start time in round-trip
        /// format. The END, EXTRA and REWARD handlers send the same feature id key.
        /// </summary>
        private void MinigameBegin(MinigameBeginSignal signal)
        {
            var minigameBeginData = GetGamesDatapoints();
            minigameBeginData.Add(SlotGameDataField.Feature, true);
            minigameBeginData.Add(SlotGameDataField.FeatureId, signal.FeatureId);
            minigameBeginData.Add(SlotGameDataField.FeatureStartTime, signal.StartTime.ToUniversalTime().ToString("o"));
            minigameBeginData.Add(SlotGameDataField.FeatureValue, signal.FeatureValue);
            minigameBeginData.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    SlotGameEventCode.MiniGame,
                    "BEGIN",
                    minigameBeginData
                )
            );
        }
        
        /// <summary>
        /// Reports a feature ending with both UTC times, its value and the FeatureTotal taken from
        /// the signal.
        /// </summary>
        private void MinigameEnded(MinigameEndedSignal signal)
        {
            var minigameStartData = GetGamesDatapoints();
            minigameStartData.Add(SlotGameDataField.Feature, true);
            minigameStartData.Add(SlotGameDataField.FeatureId, signal.FeatureId);
            minigameStartData.Add(SlotGameDataField.FeatureStartTime, signal.StartTime.ToUniversalTime().ToString("o"));
            minigameStartData.Add(SlotGameDataField.FeatureEndTime, signal.EndTime.ToUniversalTime().ToString("o"));
            minigameStartData.Add(SlotGameDataField.FeatureValue, signal.FeatureValue);
            minigameStartData.Add(SlotGameDataField.FeatureTotal, signal.FeatureTotal);
            minigameStartData.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    SlotGameEventCode.MiniGame,
                    "END",
                    minigameStartData
                )
            );
        }
        
        /// <summary>
        /// Reports extra feature activity, with only the feature id and value beyond the base
        /// datapoints and tile.
        /// </summary>
        private void MinigameExtra(MinigameExtraSignal signal)
        {
            var minigameExtraData = GetGamesDatapoints();
            minigameExtraData.Add(SlotGameDataField.Feature, true);
            minigameExtraData.Add(SlotGameDataField.FeatureId, signal.FeatureId);
            minigameExtraData.Add(SlotGameDataField.FeatureValue, signal.FeatureValue);
            minigameExtraData.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    SlotGameEventCode.MiniGame,
                    "EXTRA",
                    minigameExtraData
                )
            );
        }
        
        /// <summary>
        /// TokensGained is written twice, once as the feature total and once as coins_gained.
        /// coins_used carries TokensUsed, and both times are converted to UTC round-trip text.
        /// </summary>
        private void MinigameReward(MinigameRewardSignal signal)
        {
            var minigameRewardData = GetGamesDatapoints();
            minigameRewardData.Add(SlotGameDataField.Feature, true);
            minigameRewardData.Add(SlotGameDataField.FeatureId, signal.FeatureId);
            minigameRewardData.Add(SlotGameDataField.FeatureTotal, signal.TokensGained);
            minigameRewardData.Add(SlotGameDataField.FeatureStartTime, signal.MinigameStarted.ToUniversalTime().ToString("o"));
            minigameRewardData.Add(SlotGameDataField.FeatureEndTime, signal.MinigameEnd.ToUniversalTime().ToString("o"));
            minigameRewardData.Add(CoinsGainedKey, signal.TokensGained);
            minigameRewardData.Add(CoinsUsedKey, signal.TokensUsed);
            minigameRewardData.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    SlotGameEventCode.MiniGame,
                    "REWARD",
                    minigameRewardData
                )
            );
        }

        /// <summary>
        /// Reports a failed spin request, using the status code and message from the signal as the
        /// error code and description.
        /// </summary>
        private void SpinServiceError(SpinServiceErrorSignal signal)
        {
            var serverErrorData = GetGamesDatapoints();
            serverErrorData.Add(SlotGameDataField.ErrorCode, signal.StatusCode);
            serverErrorData.Add(SlotGameDataField.ErrorDescription, signal.ErrorMsg);
            serverErrorData.Add(TileNumberKey, _tileNumber);
          
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    "SERVERERROR",
                    null,
                    serverErrorData
                )
            );
        }

        /// <summary>
        /// Sends FIRSTSPIN with the same datapoints ProcessSpinData produces for SLOTSPIN.
        /// </summary>
        private void FirstSpinOfSession(FirstSpinOfSessionSignal signal)
        {
          
            var spinData = ProcessSpinData(signal.SpinData);

            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    "FIRSTSPIN",
                    null,
                    spinData
                )
            );
        }

        /// <summary>
        /// The paytable OPEN, CLICK and CLOSE events share the Paytable code and differ only by
        /// subcode and by the ui_element added on click.
        /// </summary>
        private void PaytableOpened(PaytableOpenedSignal signal)
        {
            var datapoints = GetGamesDatapoints();
            datapoints.Add(TileNumberKey, _tileNumber);
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    SlotGameEventCode.Paytable,
                    "OPEN",
                    datapoints
                )
            );
        }

        private void PaytableClick(PaytableClickedSignal signal)
        {
            var datapoints = GetGamesDatapoints();
            datapoints.Add(TileNumberKey, _tileNumber);
            // Only a positive Change counts as right; zero and negative values both report left. A
            // Change of 1 gives "right" and -1 gives "left".
            datapoints.Add("ui_element", signal.Change > 0 ? "right" : "left");
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    SlotGameEventCode.Paytable,
                    "CLICK",
                    datapoints
                )
            );
        }

        private void PaytableClosed(PaytableClosedSignal signal)
        {
            var datapoints = GetGamesDatapoints();
            datapoints.Add(TileNumberKey, _tileNumber);
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    SlotGameEventCode.Paytable,
                    "CLOSE",
                    datapoints
                )
            );
        }

        /// <summary>
        /// Sends the bingo session-begins event with the wager, card count, bet per card, the
        /// extras flags and the starting speed level.
        /// </summary>
        private void BingoGameStarted(BingoGameStartedSignal signal)
        {
            var datapoints = GetGamesDatapoints();
            datapoints.Add(CoinsUsedKey, signal.TokensWagered);
            datapoints.Add("number_cards", signal.BingoCardsPlayed);
            datapoints.Add("extra_patterns", signal.IsExtraPattern);
            datapoints.Add("bonus_patters", signal.IsBonusPattern);
            datapoints.Add("wild_balls", signal.IsWildBall);
            datapoints.Add("combo_pack", signal.IsCombo);
            datapoints.Add("bet_card", signal.BetsPerCard);
            datapoints.Add(TileNumberKey, _tileNumber);
            datapoints.Add(SpeedLevelKey, signal.StartSpeed);

            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                _currentGameEventGroup, BingoGameEventCode.BingoSessionBegins, null, datapoints
            ));
        }

        /// <summary>
        /// Sends the bingo session-ends event with tokens used and won, single, double, triple and
        /// mega bingo counts, their total, the speed level, and total and missed daubs.
        /// </summary>
        private void BingoGamePlayed(BingoGamePlayedSignal signal)
        {
            var datapoints = GetGamesDatapoints();

            datapoints.Add(CoinsUsedKey, signal.TokensUsed);
            datapoints.Add(CoinsGainedKey, signal.TokensWon);
            datapoints.Add("number_cards", signal.NumberCards);
            datapoints.Add("bet_card", signal.BetCard);
            datapoints.Add("single_bingo", signal.SingleBingo);
            datapoints.Add("double_bingo", signal.DoubleBingo);
            datapoints.Add("triple_bingo", signal.TripleBingo);
            datapoints.Add("mega_bingo", signal.MegaBingo);
            datapoints.Add("total_bingos", signal.TotalBingos);
            datapoints.Add(SpeedLevelKey, signal.SpeedLevel);
            datapoints.Add("total_daubs", signal.TotalDaubs);
            datapoints.Add("missed_daubs", signal.MissedDaubs);
            datapoints.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                _currentGameEventGroup, BingoGameEventCode.BingoSessionEnds, null, datapoints
            ));
        }

        private void BingoPaused(BingoPausedSignal signal)
        {
            var datapoints = GetGamesDatapoints();

            // A Paused value of true sends the pause code and false sends the restart code. No
            // other datapoint describes the pause state.
            string eventCode = signal.Paused ? BingoGameEventCode.Pause : BingoGameEventCode.Restart;
            datapoints.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                _currentGameEventGroup, eventCode, null, datapoints
            ));
        }

        /// <summary>
        /// Sends Speed/CHANGE with the new speed level and the change taken from the signal.
        /// </summary>
        private void BingoSpeedChanged(BingoSpeedChangedSignal signal)
        {
            var datapoints = GetGamesDatapoints();

            datapoints.Add(SpeedLevelKey, signal.GameSpeed);
            datapoints.Add(SpeedChangeKey, signal.Change);
            datapoints.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                _currentGameEventGroup, BingoGameEventCode.Speed, "CHANGE", datapoints
            ));
        }

        /// <summary>
        /// Sends Jackpot/REWARD with the coins gained and the jackpot tier.
        /// </summary>
        private void BingoJackpotWon(BingoJackpotSignal signal)
        {
            var datapoints = GetGamesDatapoints();

            datapoints.Add(CoinsGainedKey, signal.CoinsGained);
            datapoints.Add("jackpot", signal.Tier);
            datapoints.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                _currentGameEventGroup, BingoGameEventCode.Jackpot, "REWARD", datapoints
            ));
        }

        /// <summary>
        /// Reports the count of daubed numbers as total_daubs under the daub code.
        /// </summary>
        private void BingoNumberDaubed(NumberDaubedSignal signal)
        {
            var datapoints = GetGamesDatapoints();

            datapoints.Add("total_daubs", signal.NumbersDaubed);
            datapoints.Add(TileNumberKey, _tileNumber);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                _currentGameEventGroup, BingoGameEventCode.Daubed, null, datapoints
            ));
        }

        /// <summary>
        /// Reports the bingo count and mega bingo count under the bingo line code.
        /// </summary>
        private void BingoLined(BingoSignal signal)
        {
            var datapoints = GetGamesDatapoints();

            datapoints.Add("total_bingos", signal.Bingos);
            datapoints.Add("mega_bingo", signal.MegaBingos);
            datapoints.Add(TileNumberKey, _tileNumber);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                _currentGameEventGroup, BingoGameEventCode.BingoLine, null, datapoints
            ));
        }

        private void BonusBallWon(BonusBallSignal signal)
        {
            // Sends an event only when at least one bonus ball was won; a count of 0 or less sends
            // nothing.
            if(signal.BonusBalls > 0)
            {
                var datapoints = GetGamesDatapoints();
                _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                    _currentGameEventGroup, BingoGameEventCode.BingoLine, null, datapoints
                ));
            }
        }

        /// <summary>
        /// In this caller variant the values are read from the signal's Data by the keys
        /// "speed_level" and "change", and both keys must be present. The event code and subcode
        /// match the BingoSpeedChangedSignal handler.
        /// </summary>
        private void BingoSpeedChanged(com.norvedor.videobingo.CallerSpeedAnalyticsSignal signal)
        {
            var datapoints = GetGamesDatapoints();

            datapoints.Add(SpeedLevelKey, signal.Data[SpeedLevelKey]);
            datapoints.Add(SpeedChangeKey, signal.Data["change"]);
            datapoints.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                _currentGameEventGroup, BingoGameEventCode.Speed, "CHANGE", datapoints
            ));
        }
        
        /// <summary>
        /// The event code is taken from the caller signal itself rather than from a pause flag.
        /// </summary>
        private void BingoPaused(com.norvedor.videobingo.CallerPauseAnalyticSignal signal)
        {
            var datapoints = GetGamesDatapoints();
            datapoints.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                _currentGameEventGroup, signal.EventCode, null, datapoints
            ));
        }

        /// <summary>
        /// Only two ui_element values send an event: "caller board" maps to the board code and
        /// "caller hide board" to the hide code. A missing key or any other value sends nothing,
        /// and the comparison is exact and case-sensitive.
        /// </summary>
        private void BingoButtonClicked(com.norvedor.videobingo.ButtonClickAnalyticSignal signal)
        {
            var datapoints = GetGamesDatapoints();
            datapoints.Add(TileNumberKey, _tileNumber);

            if(signal.Data.ContainsKey("ui_element")) 
            {
                if(signal.Data["ui_element"].ToString() == "caller board")
                {                
                    _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                        _currentGameEventGroup, BingoGameEventCode.Board, null, datapoints
                    ));
                } 
                else if(signal.Data["ui_element"].ToString() == "caller hide board") 
                {                 
                    _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(
                        _currentGameEventGroup, BingoGameEventCode.Hide, null, datapoints
                    ));
                }
            }

        }

        private void BoostPurchaseSuccess(BoostPurchaseSuccessSignal signal)
        {
            float currentTimestamp = Time.realtimeSinceStartup;
            float timeSpentPurchasing = currentTimestamp - _purchaseTimeStamp;

            var datapoints = GetGamesDatapoints();

            // The elapsed time is added as computed: a float in seconds, with no scaling and no
            // flooring. A purchase begun at 10.0 and finished at 12.5 reports 2.5.
            datapoints.Add("load_ms", timeSpentPurchasing);
            datapoints.Add(IsExtraBalls, signal.IsExtraBalls);
            datapoints.Add(IsExtraDaubKey, signal.IsExtraDaub);
            datapoints.Add(IsSingleDaubKey, signal.IsSingleDaub);
            datapoints.Add("ui_element", signal.UIElement);
            datapoints.Add(TileNumberKey, _tileNumber);

            // Product fields are added only when a product id is present. A null or empty
            // ProductID leaves out the product id, the USD amount and the transaction id.
            if (!string.IsNullOrEmpty(signal.ProductID))
            {
                datapoints.Add("product_id", signal.ProductID);
                datapoints.Add("usd_amount", signal.UsdAmount);
                datapoints.Add("transaction_id", signal.TransactionId);
            }


            _analyticsService.ProcessAnalyticSignal(
                 new AnalyticSignal(_currentGameEventGroup, BingoGameEventCode.Purchase, GameEventSubcodes.Success, datapoints)
            );

        }
        /// <summary>
        /// Starts the purchase timer read by the success, fail and cancel handlers; a second begin
        /// before any of them restarts the timer. Product id and amount are sent here too, but no
        /// transaction id.
        /// </summary>
        private void BoostPurchaseBegin(BoostPurchaseBeginSignal signal)
        {
            _purchaseTimeStamp = Time.realtimeSinceStartup;
            var datapoints = GetGamesDatapoints();

            datapoints.Add(IsExtraBalls, signal.IsExtraBalls);
            datapoints.Add(IsExtraDaubKey, signal.IsExtraDaub);
            datapoints.Add(IsSingleDaubKey, signal.IsSingleDaub);
            datapoints.Add("ui_element", signal.UIElement);
            datapoints.Add(TileNumberKey, _tileNumber);

            if (!string.IsNullOrEmpty(signal.ProductID))
            {
                datapoints.Add("product_id", signal.ProductID);
                datapoints.Add("usd_amount", signal.UsdAmount);
            }

            _analyticsService.ProcessAnalyticSignal(
                 new AnalyticSignal(_currentGameEventGroup, BingoGameEventCode.Purchase, "BEGIN", datapoints)
            );

        }


        /// <summary>
        /// Works like the success handler, but adds the signal's error text as the error
        /// description and sends no transaction id.
        /// </summary>
        private void BoostPurchaseFail(BoostPurchaseFailSignal signal)
        {
            float currentTimestamp = Time.realtimeSinceStartup;
            float timeSpentPurchasing = currentTimestamp - _purchaseTimeStamp;
            var datapoints = GetGamesDatapoints();

            datapoints.Add("load_ms", timeSpentPurchasing); 
            datapoints.Add(IsExtraBalls, signal.IsExtraBalls);
            datapoints.Add(IsExtraDaubKey, signal.IsExtraDaub);
            datapoints.Add(IsSingleDaubKey, signal.IsSingleDaub);
            datapoints.Add("ui_element", signal.UIElement);
            datapoints.Add(SlotGameDataField.ErrorDescription, signal.Error);
            datapoints.Add(TileNumberKey, _tileNumber);

            if (!string.IsNullOrEmpty(signal.ProductID))
            {
                datapoints.Add("product_id", signal.ProductID);
                datapoints.Add("usd_amount", signal.UsdAmount);
            }


            _analyticsService.ProcessAnalyticSignal(
                 new AnalyticSignal(_currentGameEventGroup, BingoGameEventCode.Purchase, "FAIL", datapoints)
            );
        }

        /// <summary>
        /// Reports a cancelled purchase with the same elapsed-seconds value and boost flags, plus
        /// product fields when a product id is present.
        /// </summary>
        private void BoostPurchaseCancel(BoostPurchaseCancelSignal signal)
        {
            float currentTimestamp = Time.realtimeSinceStartup;
            float timeSpentPurchasing = currentTimestamp - _purchaseTimeStamp;
            var datapoints = GetGamesDatapoints();
            datapoints.Add(IsExtraBalls, signal.IsExtraBalls);
            datapoints.Add("load_ms", timeSpentPurchasing);
            datapoints.Add(IsExtraDaubKey, signal.IsExtraDaub);
            datapoints.Add(IsSingleDaubKey, signal.IsSingleDaub);
            datapoints.Add("ui_element", signal.UIElement);
            datapoints.Add(TileNumberKey, _tileNumber);

            if (!string.IsNullOrEmpty(signal.ProductID))
            {
                datapoints.Add("product_id", signal.ProductID);
                datapoints.Add("usd_amount", signal.UsdAmount);
            }

            _analyticsService.ProcessAnalyticSignal(
                 new AnalyticSignal(_currentGameEventGroup, BingoGameEventCode.Purchase, "CANCEL", datapoints)
            );
        }

        /// <summary>
        /// Sends the video poker round start with the bet as coins used. PokerRoundOver reports
        /// completion under the same VPRound code.
        /// </summary>
        private void PokerRoundStart(PokerRoundStartSignal signal)
        {
            var datapoints = GetGamesDatapoints();
            datapoints.Add(CoinsUsedKey, signal.Bet);
            datapoints.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    CardGameEventCode.VPRound,
                    GameEventSubcodes.Start,
                    datapoints
                )
            );
        }

        /// <summary>
        /// Sent as a generic BUTTON/CLICK with ui_element "double_it". PokerNoThanks sends the same
        /// code pair with "no_thanks", so ui_element is what tells the two apart.
        /// </summary>
        private void PokerDouble(PokerDoubleGameSignal signal)
        {
            var datapoints = GetGamesDatapoints();

            datapoints.Add(CoinsUsedKey, signal.Bet);
            datapoints.Add("ui_element", "double_it");
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    "BUTTON",
                    "CLICK",
                    datapoints
                )
            );
        }

        private void PokerNoThanks(PokerDoubleNoThanksSignal signal)
        {
            var datapoints = GetGamesDatapoints();

            datapoints.Add(CoinsUsedKey, signal.Bet);
            datapoints.Add("ui_element", "no_thanks");
            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    "BUTTON",
                    "CLICK",
                    datapoints
                )
            );
        }

        /// <summary>
        /// Reports VPRound completion with the bet as coins used, the coins rewarded as coins
        /// gained, and the final hand.
        /// </summary>
        private void PokerRoundOver(PokerRoundOverSignal signal)
        {
            var datapoints = GetGamesDatapoints();
            datapoints.Add(CoinsUsedKey, signal.Bet);
            datapoints.Add(CoinsGainedKey, signal.CoinsRewarded);
            datapoints.Add(HandKey, signal.Hand);
            datapoints.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    CardGameEventCode.VPRound,
                    GameEventSubcodes.Complete,
                    datapoints
                )
            );
        }

        /// <summary>
        /// Sends BET/CHANGE for poker with the selected and previous bet under the local key
        /// constants.
        /// </summary>
        private void PokerBetChanged(PokerBetChangedSignal signal)
        {
            var datapoints = GetGamesDatapoints();
            datapoints.Add(SelectedBetKey, signal.SelectedBet);
            datapoints.Add(PreviousBetKey, signal.PreviousBet);
            datapoints.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    "BET",
                    "CHANGE",
                    datapoints
                )
            );
        }

        /// <summary>
        /// Sends the card Speed/CHANGE event with the new speed level and the change from the
        /// signal.
        /// </summary>
        private void PokerSpeedChanged(PokerSpeedChangedSignal signal)
        {
            var datapoints = GetGamesDatapoints();
            datapoints.Add(SpeedLevelKey, signal.GameSpeed);
            datapoints.Add(SpeedChangeKey, signal.Change);
            datapoints.Add(TileNumberKey, _tileNumber);

            _analyticsService.ProcessAnalyticSignal(
                new AnalyticSignal(
                    _currentGameEventGroup,
                    CardGameEventCode.Speed,
                    "CHANGE",
                    datapoints
                )
            );
        }

        /// <summary>
        /// Base datapoints for the lobby events: the current visit's origin plus the general
        /// datapoints, in the order they are given to ConcatData.
        /// </summary>
        private Dictionary<string, object> GetSublobbiesDataPoints()
        {
            return AnalyticDataUtils.ConcatData(
                _sublobbiesCommonData,
                _generalDataAggregator.GetGeneralDatapoints()
            );
        }

        /// <summary>
        /// Base datapoints for every game event and for the sublobby reward: app location, general,
        /// balance and progression datapoints. It does not include _gamesCommonData.
        /// </summary>
        private Dictionary<string, object> GetGamesDatapoints()
        {
            return AnalyticDataUtils.ConcatData(
                _generalDataAggregator.GetAppLocationDataPoints(),
                _generalDataAggregator.GetGeneralDatapoints(),
                _generalDataAggregator.GetBalanceDatapoints(),
                _generalDataAggregator.GetProgressionDatapoints()
            );
        }
        /// <summary>
        /// Returns the live dictionary rather than a copy. It reflects the game from the last
        /// GameRequested and is empty after GameClosed. A caller that modifies it changes what
        /// later callers receive until the next request replaces it.
        /// </summary>
        public Dictionary<string, object> GetGamesCommonDatapoints()
        {
            return _gamesCommonData;
        }
    }
}
