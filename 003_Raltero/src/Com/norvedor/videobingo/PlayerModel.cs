/*
 * Holds player flags for first-time use, tutorials and free rounds, plus the token balance, and
 * derives from them whether free-round power-ups and metagame onboarding apply.
 */
using Zenject;

namespace com.norvedor.videobingo
{
    public class PlayerModel : VBModel
    {
        public bool IsSessionInited { get; set; }

        public bool IsFirstTimeUser { get; set; }

        public bool IsFTUEEagleUsed { get; set; }

        public bool IsFTUERocketUsed { get; set; }

        public bool IsTLCFtueActive { get; set; }

        public bool IsUserNewToMetagame
        {
            // True only for a user who is not a first-time user while IsTLCFtueActive is set.
            get { return !IsFirstTimeUser && IsTLCFtueActive; }
        }
        

        public bool DisableSwipeOnFTUE;

        private long _tokenBalance;

        public long tokenBalance
        {
            get { return _tokenBalance; }
            set { _tokenBalance = value; }
        }

        public bool IsFreeRoundEnabled { get; set; }
        public bool IsFreeRoundSelected { get; set; }

        public int FreeRoundBet { get; set; }
        public int FreeRoundBetIndex { get; set; }

        public bool FreeRoundSession { get; set; }

        public bool IsFreeRoundSession()
        {
                // Needs both the feature enabled and FreeRoundSession set.
                return IsFreeRoundEnabled && FreeRoundSession;
        }

        public bool ShowFreeSingleDaubPU()
        {
                // Shown only in a free-round session with the free round selected while
                // IsFTUEEagleUsed is false; ShowFreeExtraDaubPU uses IsFTUERocketUsed in the same
                // way.
                return FreeRoundSession && IsFreeRoundSelected && !IsFTUEEagleUsed;
        }

        public bool ShowFreeExtraDaubPU()
        {
                return FreeRoundSession && IsFreeRoundSelected && !IsFTUERocketUsed;
        }
    }
}
