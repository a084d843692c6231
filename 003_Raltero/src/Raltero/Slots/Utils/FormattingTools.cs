/*
 * Turns a long coin amount into text in one of several CoinFormat styles, always with the
 * invariant culture, so separators and decimal points do not change with the device locale.
 * FormatCoins chooses the style, and the helpers below do the work. Short divides the amount by a
 * unit and cuts it down to the places its pattern allows, WithCommas groups digits in thousands,
 * and PlainUnder10K leaves small amounts without separators.
 */
using System;
using System.Globalization;

namespace Raltero.Slots.Utils
{
    /// <summary>
    /// Turns coin amounts into display text in one of the CoinFormat styles.
    /// </summary>
    public static class FormattingTools
    {
        private const long Thousand = 1000L;
        private const long Million = 1000000L;
        private const long Billion = 1000000000L;

        /// <summary>
        /// Commas is the default style, and any value not matched below falls through to the comma
        /// style as well.
        /// </summary>
        public static string FormatCoins(this long amount, CoinFormat format = CoinFormat.Commas)
        {
            switch (format)
            {
                case CoinFormat.Plain:
                    return amount.ToString(CultureInfo.InvariantCulture);
                case CoinFormat.M_K_C:
                    return FormatMKC(amount);
                case CoinFormat.PlainOver10K:
                    // The cut-off uses the magnitude, so negative amounts behave the same way:
                    // 9999 gives "9999", and 10000 or -10000 gives "10,000" or "-10,000".
                    return Math.Abs(amount) < 10 * Thousand ? amount.ToString(CultureInfo.InvariantCulture) : WithCommas(amount);
                case CoinFormat.CommaOver10KWithMillionsShortHand:
                    // For example, 1,234,567 gives "1.23M", while 987,654 goes to PlainUnder10K
                    // and gives "987,654".
                    return Math.Abs(amount) >= Million ? Short(amount, Million, "M", "0.##") : PlainUnder10K(amount);
                case CoinFormat.B_M_K_C:
                    if (Math.Abs(amount) >= Billion)
                    {
                        return Short(amount, Billion, "B", "0.#");
                    }
                    // Amounts below a billion get the same output as M_K_C.
                    return FormatMKC(amount);
                case CoinFormat.CommaOver10KWithBillionsShortHand:
                    return Math.Abs(amount) >= Billion ? Short(amount, Billion, "B", "0.##") : PlainUnder10K(amount);
                default:
                    // For example, 1234567 gives "1,234,567".
                    return WithCommas(amount);
            }
        }

        /// <summary>
        /// Millions and thousands with one decimal, smaller amounts as they are: 90.2M, 2.6K, 43.
        /// </summary>
        public static string FormatMKC(long amount)
        {
            if (Math.Abs(amount) >= Million)
            {
                return Short(amount, Million, "M", "0.#");
            }

            if (Math.Abs(amount) >= Thousand)
            {
                return Short(amount, Thousand, "K", "0.#");
            }

            return amount.ToString(CultureInfo.InvariantCulture);
        }

        private static string PlainUnder10K(long amount)
        {
            return Math.Abs(amount) < 10 * Thousand ? amount.ToString(CultureInfo.InvariantCulture) : WithCommas(amount);
        }

        private static string WithCommas(long amount)
        {
            return amount.ToString("#,0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Truncates rather than rounds, so a shown amount never exceeds the real one.
        /// </summary>
        private static string Short(long amount, long unit, string suffix, string decimals)
        {
            // The number of places is counted from the pattern, so "0.#" gives 1 and "0.##" gives
            // 2.
            int places = decimals.Length - 2;
            decimal scale = (decimal)Math.Pow(10, places);
            // For example, 90,250,000 with a unit of a million and "0.#" gives 90.25, then 902.5
            // after scaling, 902 after truncating and 90.2 after dividing back, which prints as
            // "90.2M". Truncation goes toward zero, so -2650 gives "-2.6K".
            decimal value = Math.Truncate((decimal)amount / unit * scale) / scale;
            return value.ToString(decimals, CultureInfo.InvariantCulture) + suffix;
        }
    }
}
