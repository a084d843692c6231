/*
 * Holds the jackpot state for a game and checks bet eligibility against the progressive jackpot
 * service.
 */
using Zenject;

namespace com.norvedor.videobingo
{
    public class VBJackpotConfigModel : VBModel
    {
        public long totalBetAmount { get; set; }
        public int bingoCount { get; set; }
        public float betMultipler { get; set; }
        public bool hasWon { get; set; }
        
        /// <summary>
        /// Optional binding, yet GetMinimumQualifyingBet, IsJackpotServiceAvailable and isEligible
        /// all call it directly.
        /// </summary>
        [InjectOptional]
        private IVBProgressiveJackpotService progressiveJackpotService; 
        
        public bool isEligible
        {
            get
            {
                // Inclusive: with a minimum of 500, a total bet of 500 qualifies and 499 does not.
                return totalBetAmount >= GetMinimumQualifyingBet();
            }
        }
        
        public long GetMinimumQualifyingBet()
        {
            return progressiveJackpotService.GetMinimumQualifyingBet();
        }

        public bool IsJackpotServiceAvailable()
        {
            return progressiveJackpotService.IsJackpotServiceAvailable();
        }
    }
}
