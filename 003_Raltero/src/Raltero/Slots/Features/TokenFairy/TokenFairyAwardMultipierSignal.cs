/*
 * Signal payload carrying a multiplier and the total win it applies to; both are set once in the
 * constructor.
 */
namespace Raltero.Slots.Features.TokenFairy
{
    public class TokenFairyAwardMultipierSignal{
        
        public int Multipier{get;private set;}
        public long TotalWin{get;private set;}

        public TokenFairyAwardMultipierSignal(int multipierValue,long totalWin){
            Multipier = multipierValue;
            TotalWin = totalWin;
        }
    }
}
