using System;
using System.Globalization;
using System.Text;

namespace Seam.SDK.Utils
{
    /// <summary>
    ///     Util for munging seed numbers in Guest mode
    /// </summary>
    public class UtilGuest
    {
        /// <summary>
        ///     Throws if the value lies outside the given inclusive range;
        ///     otherwise returns the value unchanged.
        /// </summary>
        public static long CheckRangeInclusive(long value, long? min, long? max, string name)
        {
            // A null bound means that side is unchecked, so passing null for both never throws.
            if (min != null && value < min)
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be >= {0}", min));
            if (max != null && value > max)
                throw new ArgumentOutOfRangeException(name ?? string.Empty, string.Format("Value must be <= {0}", max));

            return value;
        }

        /// <summary>Munge an integer into a new value, the same output
        /// will always be returned for a given input.</summary>
        /// <param name="dataValue">The value to be munged.</param>
        /// <param name="bytesToUse">Number of bytes to munge, 6-8.</param>
        public static long Munge(long dataValue, int bytesToUse)
        {
            // validate
            CheckRangeInclusive(bytesToUse, 6, 8, "bytesToUse");

            // Munge large (6,7,8) byte unsigned integers into new values
            long resultOfMunge = 0;
            // Two hex digits per byte, so 6 bytes gives 12 digits and 8 bytes gives 16.
            int loopCount = bytesToUse << 1;

            for (var idx = 0; idx < loopCount; idx++)
            {
                // Each step shifts earlier digits up, so the lowest input digit ends up highest in
                // the result and digit order is reversed.
                resultOfMunge <<= 4;
                // Each digit gets an offset that depends on its position, taken mod 16. Example:
                // at idx 0 the offset is 1*20=20, so digit 3 becomes (3+20)&0xf = 7.
                resultOfMunge |= (((dataValue & 0xf) + (idx + 1) * (20 - idx)) & 0xf);

                // For a negative input, the arithmetic shift feeds in sign bits, so the upper
                // digits are read as 0xf.
                dataValue >>= 4;
            }

            return resultOfMunge;
        }

        /// <summary>Munge an integer into a new value, the same output
        /// will always be returned for a given input.</summary>
        /// <param name="dataValue">The value to be munged.</param>
        public static long Munge(long dataValue)
        {
            // Defaults to 6 bytes, which is 12 hex digits.
            return Munge(dataValue, 6);
        }

        /// <summary>
        ///     Just reverse the string by making a char[] that is the
        ///     backwards version
        /// </summary>
        public static string ReverseString(string s)
        {
            // Throws on a null string.
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        ///     Gets the clean seed.
        /// </summary>
        /// <returns>The clean seed.</returns>
        /// <param name="guestModeSeed">Guest mode seed.</param>
        private static string GetCleanSeed(string guestModeSeed)
        {
            StringBuilder cleanSeed = new StringBuilder();
            foreach (var digit in guestModeSeed)
            {
                // Char.IsLetterOrDigit also keeps non-hex letters, and those make the hex parse
                // below throw.
                if (Char.IsLetterOrDigit(digit))
                {
                    cleanSeed.Append(digit);
                }
            }

            return cleanSeed.ToString();
        }

        /// <summary>
        ///     Munge an integer-based seed into a new value, the same output
        ///     will always be returned for a given input.
        ///     <param name="guestModeSeed" />The seed to be munged.
        ///     <param name="value">The seed value after converting the seed to a number from base 16 </param>
        ///     N.B These seeds MUST be 11 to 16 characters in length following
        ///     the removal of non-alphanumeric characters on the client side,
        ///     or the munging will not accept them.
        /// </summary>
        public static string GetMungeResult(string seed, out long value)
        {
            // Strips separators first so that the length check and the parse only see
            // alphanumerics.
            seed = GetCleanSeed(seed);
            // Reversing before the parse means the first character of the seed becomes the lowest
            // hex digit.
            seed = ReverseString(seed);

            // Throws FormatException on non-hex characters and OverflowException beyond 16 digits.
            value = Int64.Parse(seed, NumberStyles.HexNumber);
            // Rounds the digit count up to whole bytes. For example, 11 characters gives 6 bytes;
            // fewer than 11 or more than 16 fails the 6-8 byte range check.
            long tempNum = Munge(value, (seed.Length + 1) >> 1);
            string newtext = String.Format("X{0}", seed.Length);
            // Pads to the cleaned seed length, so the output is as long as the input. Munge can
            // yield more digits than that, and X formatting never truncates them.
            return tempNum.ToString(newtext);
        }
    }
}
