/*
 * Signal payload that wraps the token award amounts. TokenAward returns the stored array itself,
 * so every reader shares it and can reorder it.
 */
namespace Raltero.Slots.Features.TokenFairy
{   
    public class TokenFairyAwardTokenSignal{

        readonly long[] _awardArray;
    
        public long[] TokenAward { 
            get { 
                return _awardArray; 
            } 
        }

        public TokenFairyAwardTokenSignal(long[] awardArray){
            _awardArray = awardArray;
        }
    }
}
