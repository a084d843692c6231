/*
 * Named formatting styles for coin amounts: plain, comma-separated, or with shorthand suffixes.
 */
namespace Raltero.Slots.Utils
{
    public enum CoinFormat { Plain, M_K_C, PlainOver10K, CommaOver10KWithMillionsShortHand, Commas, B_M_K_C, CommaOver10KWithBillionsShortHand }
}
