/*
 * Signal payloads for slot play: bet range, bet level changes, per-spin session data, spin errors
 * and successes, a big-win award, and empty markers for skipped big wins and slam stops. They only
 * carry data. FirstSpinOfSessionSignal reuses SpinSessionCompletedSignal's payload, so a handler
 * can tell the first spin apart by type alone.
 */
namespace Raltero.Modules.Games
{
    public class BetConfigurationSignal{
        public readonly long MinBet;
        public readonly long DefaultBet;
        public readonly long MaxBet;

        public BetConfigurationSignal(long minBet, long defaultBet, long maxBet){
            DefaultBet = defaultBet;
            MinBet = minBet;
            MaxBet = maxBet;
        }
    }

    /// <summary>
    /// The constructor takes the new total first, then the previous bet, then the active payline
    /// count.
    /// </summary>
    public class BetLevelChangedSignal {
        public readonly long Totalbet;
        public readonly int  ActivePaylines;
        public readonly long PreviousBet;
            
        public BetLevelChangedSignal(long totalbet, long previousBet, int activePaylines){
            Totalbet = totalbet;
            ActivePaylines = activePaylines;
            PreviousBet = previousBet;
        }
    }

    public class SpinSessionCompletedSignal {
        /// <summary>
        /// A public mutable field, unlike the readonly fields of the other signals, and
        /// SpinSessionData is a class, so every holder of the signal shares one object.
        /// </summary>
        public SpinSessionData SpinData;

        public SpinSessionCompletedSignal(SpinSessionData spinData) {
            SpinData = spinData;
        }
        
        public class SpinSessionData {
            public long totalBet;
            public long win;
            public long defaultBet;
            /// <summary>
            /// Nullable, so a missing delta reads as null rather than zero.
            /// </summary>
            public int? defaultBetDelta;
            public bool bigWin;
            public string winType;
            public string minigame;
            public System.DateTime minigameStartTime;
            public System.DateTime minigameEndtime;
            public long minigameTotalTokens;
            public bool autospin;
            public int autospinSelected;
            public int autospinTotal;
            public int autospinLeft;
            public bool slamStop;
            public bool skipFanfare;
            public bool firstSpinInSession;
            public bool tournamentsIsLive;
            public bool tournamentsIsEnabled;
            public int jackpotEnabled;
            public bool jackpotQualified;
            public long jackpotSeedValue;
            public long jackpotWinAmount;
            public string jackpotType;
            
            public int betZoneIndex;
            public bool hasBetZones;
        }
    }

    public class SpinServiceErrorSignal {
        public readonly int StatusCode;
        public readonly string ErrorMsg;
        
        public SpinServiceErrorSignal(int? statusCode, string errorMsg) {
            // A null status code is stored as -1; for example, (null, "timeout") gives StatusCode
            // -1.
            StatusCode = statusCode ?? -1;
            ErrorMsg = errorMsg;
        }
    }

    public class SpinSuccessSignal {
        public readonly long TotalBet;
        public readonly long Winnings;
        public readonly GameSpinType SpinType;
        public readonly BigWinType BigWinType;
        public readonly bool TriggersFreespins;

        public SpinSuccessSignal(long totalBet, long winnings, GameSpinType spinType, BigWinType bigWinType, bool triggersFreespins){
            TotalBet = totalBet;
            Winnings = winnings;
            SpinType = spinType;
            BigWinType = bigWinType;
            TriggersFreespins = triggersFreespins;
        }
    }

    public class BigWinSkippedSignal {
    }

    public class BigWinAwardedSignal{
        public BigWinAwardedSignal(long bet, long win, string nameOfTier) {
        }
    }

    public class SlamStopSignal {
    }

    public class FirstSpinOfSessionSignal : SpinSessionCompletedSignal {
        /// <summary>
        /// Adds nothing to its base and passes the same SpinSessionData through.
        /// </summary>
        public FirstSpinOfSessionSignal(SpinSessionData data) : base (data) {}
    }
}
