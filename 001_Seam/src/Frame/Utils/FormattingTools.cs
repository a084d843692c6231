/*
 * Each CoinFormat value picks a rule: the amount as digits only, comma grouping, or short-hand
 * using the largest listed unit the amount reaches. Short-hand is computed on the absolute value
 * and puts the minus sign back in front. The three-argument overload differs only for
 * SuffixDecimals, where it chooses one or two decimals. Amounts below every unit a short-hand
 * lists come out as digits only, without separators.
 */
using System;
using System.Globalization;

namespace Frame.Utils
{
    /// <summary>
    /// Turns coin amounts into display text. Separators are always "," and decimals ".", whatever
    /// the device locale. Short-hand formats cut (never round up) to the shown decimals.
    /// </summary>
    public static class FormattingTools
    {
        /// <summary>
        /// Each unit is built from the previous one, so Trillion is 10^12 and fits comfortably in a
        /// long.
        /// </summary>
        private const long Thousand = 1000L;
        private const long Million = 1000L * Thousand;
        private const long Billion = 1000L * Million;
        private const long Trillion = 1000L * Billion;

        public static string FormatCoins(this long amount)
        {
            return FormatCoins(amount, CoinFormat.Commas);
        }

        public static string FormatCoins(this long amount, CoinFormat format)
        {
            // Math.Abs throws OverflowException for long.MinValue, so that single amount cannot be
            // formatted; abs is used only for threshold tests.
            long abs = Math.Abs(amount);
            switch (format)
            {
                case CoinFormat.Plain:
                    return amount.ToString(CultureInfo.InvariantCulture);
                case CoinFormat.M_K_C:
                    return ShortHand(amount, 1, Million, Thousand);
                case CoinFormat.PlainOver10K:
                    // The 10,000 test is on the absolute value: -12345 gives "-12,345", while 9999
                    // gives "9999".
                    return abs >= 10 * Thousand ? Commas(amount) : amount.ToString(CultureInfo.InvariantCulture);
                case CoinFormat.CommaOver10KWithMillionsShortHand:
                    if (abs >= Million)
                    {
                        // This format shows two decimals: 1,234,567 gives "1.23M".
                        return ShortHand(amount, 2, Million);
                    }
                    return abs >= 10 * Thousand ? Commas(amount) : amount.ToString(CultureInfo.InvariantCulture);
                case CoinFormat.B_M_K_C:
                    return ShortHand(amount, 1, Billion, Million, Thousand);
                case CoinFormat.TenT_TenB_TenM_TenK_C:
                    foreach (var unit in new[] { Trillion, Billion, Million, Thousand })
                    {
                        // Units are tried from largest down and need ten of that unit: 25,000
                        // gives "25K", while 9,999 falls through to "9,999".
                        if (abs >= 10 * unit)
                        {
                            return ShortHand(amount, 1, unit);
                        }
                    }
                    return Commas(amount);
                case CoinFormat.T_B_M_K_C:
                    return ShortHand(amount, 1, Trillion, Billion, Million, Thousand);
                case CoinFormat.B_M:
                    // Below one million the amount is grouped with commas rather than shown as
                    // digits only.
                    return abs >= Million ? ShortHand(amount, 1, Billion, Million) : Commas(amount);
                case CoinFormat.SuffixDecimals:
                    // Through the two-argument overload SuffixDecimals gives exactly the same
                    // result as T_B_M_K_C.
                    return ShortHand(amount, 1, Trillion, Billion, Million, Thousand);
                case CoinFormat.Millions:
                    return abs >= Million ? ShortHand(amount, 1, Million) : Commas(amount);
                case CoinFormat.Extended:
                    return Commas(amount);
                default:
                    return Commas(amount);
            }
        }

        /// <summary>
        /// Short-hand formats show the given number of decimals; the others ignore it.
        /// </summary>
        public static string FormatCoins(this long amount, CoinFormat format, DecimalAmount decimals)
        {
            if (format == CoinFormat.SuffixDecimals)
            {
                // DecimalAmount.Single gives one decimal, and every other value gives two.
                return ShortHand(amount, decimals == DecimalAmount.Single ? 1 : 2, Trillion, Billion, Million, Thousand);
            }
            return FormatCoins(amount, format);
        }

        private static string Commas(long amount)
        {
            // "#,0" with the invariant culture groups in threes with commas and shows 0 for zero.
            return amount.ToString("#,0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Uses the first unit the amount reaches, e.g. 2650 with K gives "2.6K"; below every unit
        /// the plain number is shown.
        /// </summary>
        private static string ShortHand(long amount, int decimals, params long[] units)
        {
            long abs = Math.Abs(amount);
            foreach (var unit in units)
            {
                if (abs < unit)
                {
                    continue;
                }

                decimal scale = (decimal)Math.Pow(10, decimals);
                // Truncating before dividing back by the scale cuts instead of rounding: 2650 /
                // 1000 * 10 = 26.5, which truncates to 26, and 26 / 10 = 2.6.
                decimal value = Math.Truncate((decimal)abs / unit * scale) / scale;
                // The '#' places drop trailing zeros, so 2000 with K gives "2K", not "2.0K".
                string text = value.ToString("0." + new string('#', decimals), CultureInfo.InvariantCulture);
                // The sign is added back here because value was computed from abs: -2650 gives
                // "-2.6K".
                return (amount < 0 ? "-" : "") + text + Suffix(unit);
            }

            return amount.ToString(CultureInfo.InvariantCulture);
        }

        private static string Suffix(long unit)
        {
            if (unit == Trillion) return "T";
            if (unit == Billion) return "B";
            if (unit == Million) return "M";
            // Any unit other than the four constants falls through to "K", so callers must pass
            // only those constants.
            return "K";
        }
    }
}
