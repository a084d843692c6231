/*
 * Wraps a 32-bit unsigned mask whose bits are addressed by any value convertible to an int, such
 * as an enum member.
 */
using System;

namespace com.norvedor.videobingo
{

    public class BitField
    {
        /// <summary>
        /// Raw mask: bit n is set when (value &gt;&gt; n) &amp; 1 is 1.
        /// </summary>
        public uint value;

        /// <summary>
        /// C# masks a uint shift count to its low five bits, so bit 33 sets bit 1. A value that
        /// cannot convert to Int32 throws.
        /// </summary>
        public void SetBit<B>(B bit) {
            value |= ((uint)1 << Convert.ToInt32(bit));
        }

        public void UnsetBit<B>(B bit) {
            value &= ~((uint)1 << Convert.ToInt32(bit));
        }

        public bool IsSetBit<B>(B bit) {
            return ((value & ((uint)1 << Convert.ToInt32(bit))) != 0);
        }

        /// <summary>
        /// Gives the binary text padded to 32 digits; for example, value 5 gives 29 zeros followed
        /// by 101.
        /// </summary>
        public override string ToString() {
            string result;
            result = Convert.ToString(value, 2);

            return result.PadLeft(32, '0');
        }
    }
}
