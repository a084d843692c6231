/*
 * Reports whether token or multiplier awards are present and returns the token list and
 * multiplier.
 */
namespace Raltero.Slots.Features.TokenFairy.Models
{
    public interface ITokenFairyAwardModel
    {
        bool HasMTFinSpinResult();
        bool IsMTFTokenAwardAvailable();
        long[] TokenAwardList();
        bool IsMTFMultiplierAwardAvailable();
        int MultiplierValue();
    }
}
