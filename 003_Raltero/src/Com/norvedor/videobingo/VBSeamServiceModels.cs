/*
 * Data models exchanged with the video bingo service, with JsonProperty attributes fixing each
 * JSON key. VBSpinParameters holds bet, card and power-up settings. VBSeamService copies selected
 * fields from it into request models for power-ups and bingo verification. VBFreeRoundParams
 * carries the free-round flags, and VBSpinResult holds the returned cards, ball call strings and
 * new game state.
 */
using System.Collections.Generic;
using com.norvedor.frameworkv3.meta;
using Newtonsoft.Json;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Model sent to Seam Services
    /// </summary>
    public class VBSpinParameters : SpinParameters
    {
        [JsonProperty("cardCount")]
        public int cardCount;
        [JsonProperty("isWildBallSelected")]
        public bool isWildBallSelected;
        [JsonProperty("isBonusPatternSelected")]
        public bool isBonusPatternSelected;
        [JsonProperty("isExtraPatternSelected")]
        public bool isExtraPatternSelected;
        /// <summary>
        /// UseWildBall, UseGuaranteedSingleDaub, UseGuaranteedExtraDaub and UseExtraBall set their
        /// matching flag to true before PostPowerUp copies these flags into the power-up request.
        /// </summary>
        [JsonProperty("applyWildBall")]
        public bool applyWildBall;
        [JsonProperty("verifyBingo")]
        public bool verifyBingo;
        [JsonProperty("applyGuaranteedSingleDaub")]
        public bool applyGuaranteedSingleDaub;
        [JsonProperty("applyGuaranteedDoubleDaub")]
        public bool applyGuaranteedDoubleDaub;
        /// <summary>
        /// PostPowerUp converts this with int.TryParse, so "7" is sent as 7, while null or "x" is
        /// sent as 0.
        /// </summary>
        [JsonProperty("wildNumber")]
        public string wildNumber;
        [JsonProperty("applyExtraBall")]
        public bool applyExtraBall;
        [JsonProperty("powerUpType")]
        public string powerUpType;
        [JsonProperty("cards")]
        public List<CardVO> vbCardList;
        [JsonProperty("ballsToCall")]
        public string ballCallList;
        [JsonProperty("purchasableBallsToCall")]
        public string purchasableBallsToCall;
        [JsonProperty("guaranteedDaubBallsToCall")]
        public string guaranteedDaubBallsToCall;
        /// <summary>
        /// VerifyBingo sends this as a single JSON string, so [["B1","N34"]] becomes the text
        /// [["B1","N34"]].
        /// </summary>
        [JsonProperty("daubedBallList")]
        public List<List<string>> daubedBallList;
        [JsonProperty("debitPlayer")]
        public bool debitPlayer;
        [JsonProperty("creditPlayer")]
        public bool creditPlayer;
        [JsonProperty("applyFTUE")]
        public bool applyFTUE;
        [JsonProperty("cheatCode")]
        public string cheatCode;

        [JsonProperty("clientPayout")] public List<List<int>> clientPayouts;
        [JsonProperty("freeRoundData")] public VBFreeRoundParams freeRoundData;
        [JsonProperty("state")] public SessionState sessionState;
        /// <summary>
        /// Being a field initializer, this default of true applies under both constructors.
        /// </summary>
        [JsonProperty("loadGameStateFromDB")]
        public bool loadGameStateFromDB = true;

        /// <summary>
        /// Fixes the config name to "useSUMM" and sets cheatCode, which the other constructor
        /// leaves null.
        /// </summary>
        public VBSpinParameters(long betUnit, int numLines) : base("useSUMM", betUnit, numLines)
        {
            cheatCode = "";
        }

        public VBSpinParameters(string slotConfigName, long betUnit, int numLines) : base(slotConfigName, betUnit, numLines)
        {

        }

        public override void SetSessionState<SessionState>(SessionState state)
        {
            // The type parameter is named SessionState and hides the class, so the cast goes
            // through object to the fully named class and throws InvalidCastException for any
            // other state type.
            sessionState = (com.norvedor.videobingo.SessionState)(object)state;
        }
        
        public void SetFreeRoundData(VBFreeRoundParams freeRoundData)
        {
            this.freeRoundData = freeRoundData;
        }
    }
    
    /// <summary>
    /// Model to try and share the FRB state.
    /// </summary>
    public class VBFreeRoundParams
    {
        [JsonProperty("isFreeRoundSelected")]
        public bool isFreeRoundSelected;
        [JsonProperty("isFreeRoundActive")]
        public bool isFreeRoundActive;

        /// <summary>
        /// Takes isFreeRoundActive first, the reverse of the field order, so swapped arguments
        /// compile silently.
        /// </summary>
        public VBFreeRoundParams(bool isFreeRoundActive, bool isFreeRoundSelected)
        {
            this.isFreeRoundActive = isFreeRoundActive;
            this.isFreeRoundSelected = isFreeRoundSelected;
        }
    }
    /// <summary>
    /// Model received from Seam Services
    /// </summary>
    public class VBSpinResult : SpinResult
    {
        [JsonProperty("validFTUE")]
        public bool validFTUE;
        [JsonProperty("extraBallPowerUpCount")]
        public int extraBallPowerUpCount;
        [JsonProperty("newGameState")]
        public meta.VBMesmoSessionState state;
        [JsonProperty("cards")]
        public List<CardVO> vbCardList;
        [JsonProperty("ballsToCall")]
        public string ballCallList;
        [JsonProperty("purchasableBallsToCall")]
        public string purchasableBallsToCall;
        [JsonProperty("guaranteedDaubBallsToCall")]
        public string guaranteedDaubBallsToCall;
        
        /// <summary>
        /// The as cast yields null when state is null or is not a T.
        /// </summary>
        public override T GetSessionState<T>() {
            return state as T;
        }
    }
    
    public class BingoOutcome
    {
        [JsonProperty("multiplier")]
        public int multiplier;
        [JsonProperty("cardId")]
        public int cardId;
        [JsonProperty("patternType")]
        public string patternType;
        [JsonProperty("payout")]
        public int payout;
        [JsonProperty("type")]
        public string type;
    }
}
