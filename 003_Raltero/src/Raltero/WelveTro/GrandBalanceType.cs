/*
 * Lowercase string keys for three balance kinds: token, medallion and credit.
 */
namespace Raltero.WelveTro
{
    public static class GrandBalanceType
    {
        public const string TOKEN = "token";
        public const string MEDALLION = "medallion";
        public const string CREDIT = "credit";
    }
}
