/*
 * Holds the state of the current bingo game: card count, bet index, boost selections, game and
 * load state, metagame data, and the amounts spent on in-game purchases. Bet values are not stored
 * here; they are read from the injected ConfigModel's betOptions through betIndex, and
 * GetCoinsUsed also consults the injected PlayerModel. betIndex starts at -1, so it must be set to
 * a valid index before betPerCard, GetTotalBet or GetCoinsUsed is read. Apart from the base Reset,
 * Reset clears only the purchase amounts.
 */
using RALTERO.Clients;
using System;
using System.Collections.Generic;
using System.Numerics;
using Zenject;
using com.norvedor.VBMeta;

namespace com.norvedor.videobingo
{
    public class GameModel : VBModel
    {
        /// <summary>
        /// Filled by Zenject injection; every bet getter reads betOptions from it.
        /// </summary>
        [Inject]
        public ConfigModel configModel { get; set; }

        [Inject]
        public PlayerModel playerModel { get; set; }

        /// <summary>
        /// The card count used until the cardsSelected setter changes it.
        /// </summary>
        private int _cardsSelected = 4;
        /// <summary>
        /// -1 is not a valid list index, so betPerCard throws ArgumentOutOfRangeException until
        /// betIndex is set.
        /// </summary>
        private int _betIndex = -1;
        private bool _isWildBallSelected;
        private bool _isExtraPatternSelected;
        private bool _isBonusPatternSelected;
        private bool _isComboSelected;
        private bool _allowMultipleBoostSelection;

        // Used in both single and multi games, needed for ShowGame and Home commands
        public long VBSessionID { get; set; }
        public int cardsSelected { get { return _cardsSelected; } set { _cardsSelected = value; } }
        public int betIndex { get { return _betIndex; } set { _betIndex = value; } }
        public long betPerCard { get { return configModel.betOptions[_betIndex]; } }
        /// <summary>
        /// Uses the passed index, not the stored betIndex, so it can price any bet level; with
        /// betOptions[1] = 20 and 4 cards it returns 80.
        /// </summary>
        public long GetBetAmount(int betIndex) { return configModel.betOptions[betIndex] * cardsSelected; }

        public bool isWildBallSelected { get { return _isWildBallSelected; } set { _isWildBallSelected = value; } }
        public bool isExtraPatternSelected { get { return _isExtraPatternSelected; } set { _isExtraPatternSelected = value; } }
        public bool isBonusPatternSelected { get { return _isBonusPatternSelected; } set { _isBonusPatternSelected = value; } }
        public bool isComboSelected { get { return _isComboSelected; } set { _isComboSelected = value; } }
        public bool allowMultipleBoostSelection { get { return _allowMultipleBoostSelection; } set { _allowMultipleBoostSelection = value; } }

        public bool isGameInitialized { get; set; }
        public bool isGameInProgress { get; set; }

        // Represents game events during game play.
        // Note that there are corresponding flags in ENUM_MAIN_GAME_STATE, so in general those
        // (ENUM_MAIN_GAME_STATE) flags should be used instead.  
        // They are parallel concepts of mainGameState (tracking the high-level state of the MainGame feature),
        // and gameState (tracking the state of a SINGLE game).
        public BitField pauseFlags = new BitField();

        // Track the state of each individual game
        public ENUM_GAME_STATE gameState = ENUM_GAME_STATE.WAGER_SCREEN;
        public GameLoadState gameLoadState = GameLoadState.None;
        public bool isWildBallActive { get; set; }
        public int selectedWildBallNumber { get; set; }
        public List<WildBallSelectionVO> selectedWildBallCells { get; set; }
        public int numofCollectiblesRequestPending;
        public int gameEndRemainingTime { get; set; }
        public string gameVersion { get; set; }
        public int gamePlayCounter { get; set; }
        public E_MAIN_GAME_TYPE mainGameType;
        public ENUM_SCREEN_TYPE screenType;
        public com.norvedor.videobingo.meta.VBMetaGameEngineClientData metagameClientData;
        private string _inProgressInfoText = "";
        public string metagameType { get; set; }
        public string tlcName { get; set; }
        private E_Metagame_Button_Options _metagameBtnType = E_Metagame_Button_Options.Normal;
        private bool _enableNodeProgression;
        public double singleDaubAmount { get; set; }
        public double extraDaubAmount { get; set; }
        public double extraBallsAmount { get; set; }
        public double purchaseStartAmount { get; set; }
        /// <summary>
        /// Sum of the three in-game purchases rounded to two decimals, so 1.25 + 0.5 + 0.333 =
        /// 2.083 gives 2.08.
        /// </summary>
        public double purchaseEndAmount { get { return Math.Round(singleDaubAmount + extraDaubAmount + extraBallsAmount, 2); } }
        /// <summary>
        /// Rounds again after adding purchaseStartAmount, so the total also has at most two
        /// decimals.
        /// </summary>
        public double purchaseTotalAmount { get { return Math.Round(purchaseStartAmount + purchaseEndAmount, 2); } }

        public long GetTotalBet()
        {
            // The same product as the paid branch of GetCoinsUsed, but without the first-time or
            // free-round checks.
            return cardsSelected * betPerCard;
        }
       

        public void SetMetagameBtnType(string type)
        {
            if (!string.IsNullOrEmpty(type))
            {
                // The parse ignores case, so "normal" matches Normal. Null or empty input keeps
                // the current value, and a name not in the enum makes Enum.Parse throw
                // ArgumentException.
                _metagameBtnType = (E_Metagame_Button_Options)Enum.Parse(typeof(E_Metagame_Button_Options), type, true);
            }
        }

        public E_Metagame_Button_Options GetMetagameBtnType()
        {
            return _metagameBtnType;
        }

        public bool EnableNodeProgression()
        {
            // Prefers metagameClientData when it is present; otherwise it uses the local field,
            // which defaults to false.
            if (metagameClientData != null)
            {
                return metagameClientData.enableNodeProgression;
            } else
            {
                return _enableNodeProgression;
            }
        }

        public string GetInProgressInfo()
        {
            // Same fallback as EnableNodeProgression; the local text starts empty.
            if (metagameClientData != null)
            {
                return metagameClientData.inProgressInfoText;
            }
            else
            {
                return _inProgressInfoText;
            }
        }

        public long GetCoinsUsed()
        {
            // if user is new or user has selected a free round, return 0.. else return amount required to play
            //a game
            if (playerModel.IsFirstTimeUser || (playerModel.IsFreeRoundEnabled && playerModel.IsFreeRoundSelected))
            {
                return 0;
            } else
            {
                return cardsSelected * betPerCard;
            }
        }

        public override void Reset()
        {
            // Selections such as cardsSelected and betIndex survive this Reset.
            base.Reset();
            purchaseStartAmount = 0.0;
            singleDaubAmount = 0.0;
            extraDaubAmount = 0.0;
            extraBallsAmount = 0.0;
        }
    }

}
