/*
 * Updates a win amount from an integer multiplier.
 */
namespace Raltero.Slots.Features.TokenFairy {
    public interface ITokenFairyUpdateMultiplierWinAmount {
        void UpdateMultiplierWinAmount(int multiplier);
    }
}
